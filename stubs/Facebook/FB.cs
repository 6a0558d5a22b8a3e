// Stand-in for the Facebook SDK: nothing initializes it; ActivateApp logs and counts.
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get { return false; } }
        public static int ActivateAppCount { get; private set; }

        public static void ActivateApp()
        {
            ActivateAppCount++;
            Debug.Log("Facebook: app activated");
        }

        internal static void ResetStandIn() { ActivateAppCount = 0; }
    }
}
