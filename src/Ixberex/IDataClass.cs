namespace Ixberex
{
    /// <summary>
    /// Root of a save file: InitWithEmptyData builds a new game's data, OnDataLoadFinish runs
    /// once the data is in place (loaded or new).
    /// </summary>
    public abstract class IDataClass : DataDirtyHandler
    {
        public virtual void InitWithEmptyData()
        {
        }

        public virtual void OnDataLoadFinish()
        {
        }
    }
}
