namespace Ixberex
{
    /// <summary>
    /// Asks the store to let the player rate the game.
    /// </summary>
    public class RateMgr : TMonoSingleton<RateMgr>
    {
        public void RequestReview()
        {
            Log.i("RateMgr: RequestReview");
            StoreReview.RequestReview();
        }
    }
}
