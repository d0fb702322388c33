// Stand-in for the StartApp ad SDK, not the SDK: no network; loadAd loads one ad, and a back press shows
// it if one is loaded.
namespace StartApp
{
    public static class StartAppWrapper
    {
        static bool adLoaded;

        // Host: how many ads have been shown.
        public static int adsShown;

        public static void loadAd()
        {
            adLoaded = true;
        }

        // True when a loaded ad was shown; false when none was loaded, so the app goes on with the back press.
        public static bool onBackPressed(string gameObjectName)
        {
            if (!adLoaded) return false;
            adLoaded = false;
            adsShown++;
            return true;
        }
    }
}
