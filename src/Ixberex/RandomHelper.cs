namespace Ixberex
{
    public static class RandomHelper
    {
        /// <summary>
        /// The random seed that start-up picks (InitEnvironmentNode); nothing in the game draws
        /// numbers through this helper, so it is only kept.
        /// </summary>
        public static int seed { get; set; }
    }
}
