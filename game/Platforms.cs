public static class Platforms
{
    /// <summary>
    /// A build for the Amazon store defines the AMAZON compile symbol; every other build is for
    /// Google Play.
    /// </summary>
    public static bool IsAmazon {
#if AMAZON
        get { return true; }
#else
        get { return false; }
#endif
    }
}
