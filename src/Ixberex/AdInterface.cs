namespace Ixberex
{
    /// <summary>
    /// The ad slot that a placement opens to its handlers: the placement id and, for banners,
    /// where and how big the banner is.
    /// </summary>
    public class AdInterface
    {
        public string placementID;
        public AdPosition adPosition = AdPosition.Bottom;
        public AdSize adSize;

        public AdInterface(TDAdPlacement placement)
        {
            placementID = placement.id;
        }
    }
}
