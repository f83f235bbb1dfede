namespace Ixberex
{
    /// <summary>
    /// Cross promotion of the studio's other games; started by FirebaseStorageMgr once Firebase
    /// Storage, where its material lives, is usable.
    /// </summary>
    public class CrossPromoteMgr : TSingleton<CrossPromoteMgr>
    {
        public void Init()
        {
            Log.i("CrossPromoteMgr: Init");
        }
    }
}
