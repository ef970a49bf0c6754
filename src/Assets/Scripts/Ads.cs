namespace Assets.Scripts
{
    public static class Ads
    {
        /// <summary>
        /// Set once the Remove ads purchase is found paid.
        /// </summary>
        public static bool adsRemoved;
    }
}
