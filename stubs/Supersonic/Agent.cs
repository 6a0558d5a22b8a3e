// Stand-in for the Supersonic agent (app analytics): calls are logged and recorded for tests to read.
using UnityEngine;

namespace Supersonic
{
    public static class Agent
    {
        public static bool Started { get; private set; }
        public static bool Paused { get; private set; }

        public static void start() { Started = true; Debug.Log("Supersonic: started"); }
        public static void reportAppStarted() { Debug.Log("Supersonic: app started"); }
        public static void onPause() { Paused = true; Debug.Log("Supersonic: paused"); }
        public static void onResume() { Paused = false; Debug.Log("Supersonic: resumed"); }

        internal static void ResetStandIn() { Started = false; Paused = false; }
    }
}
