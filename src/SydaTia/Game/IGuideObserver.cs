namespace SydaTia.Game
{
    /// <summary>
    /// A part of the screen that is shown or hidden by guide progress (see GuideObjectMgr).
    /// </summary>
    public interface IGuideObserver
    {
        void InitObjectByGuideStep();

        void OnGuideStepChanged();
    }
}
