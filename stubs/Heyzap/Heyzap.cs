// Stand-in for the Heyzap ads SDK: no ad network here; calls are logged and recorded for tests to read.
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        public static bool Started { get; private set; }

        /// <summary>
        /// publisherId and flags are ignored here; the Heyzap SDK uses them to start its ad
        /// networks for that publisher account.
        /// </summary>
        public static void Start(string publisherId, int flags)
        {
            Started = true;
            Debug.Log("Heyzap: started");
        }

        internal static void ResetStandIn() { Started = false; }
    }

    public class HZBannerShowOptions
    {
        public string Position;
    }

    public static class HZBannerAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        public static bool Shown { get; private set; }
        /// <summary>Position of the banner last shown.</summary>
        public static string Position { get; private set; }

        public static void ShowWithOptions(HZBannerShowOptions options)
        {
            Shown = true;
            Position = options.Position;
            Debug.Log("Heyzap: banner shown at " + Position);
        }

        /// <summary>No banner ever loads here, so the listener is never called.</summary>
        public static void SetDisplayListener(AdDisplayListener listener) { }

        public static void Destroy()
        {
            Shown = false;
            Debug.Log("Heyzap: banner destroyed");
        }

        internal static void ResetStandIn() { Shown = false; Position = null; }
    }

    public static class HZVideoAd
    {
        static bool fetched;
        public static int ShownCount { get; private set; }

        /// <summary>A fetched video is available until shown.</summary>
        public static void Fetch()
        {
            fetched = true;
            Debug.Log("Heyzap: video fetched");
        }

        public static bool IsAvailable() { return fetched; }

        public static void Show()
        {
            if (!fetched) { Debug.Log("Heyzap: no video ready"); return; }
            fetched = false;
            ShownCount++;
            Debug.Log("Heyzap: video shown");
        }

        internal static void ResetStandIn() { fetched = false; ShownCount = 0; }
    }

    public static class HZInterstitialAd
    {
        public static int ShownCount { get; private set; }

        public static void Show()
        {
            ShownCount++;
            Debug.Log("Heyzap: interstitial shown");
        }

        internal static void ResetStandIn() { ShownCount = 0; }
    }
}
