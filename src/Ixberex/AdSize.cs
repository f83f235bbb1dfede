namespace Ixberex
{
    /// <summary>
    /// A banner's size in pixels; 0 x 0 leaves the network's own size.
    /// </summary>
    [System.Serializable]
    public struct AdSize
    {
        public int width;
        public int height;
    }
}
