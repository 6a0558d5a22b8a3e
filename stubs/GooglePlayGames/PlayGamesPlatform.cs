// Stand-in for Google Play Games: activating the platform only logs.
using UnityEngine;

namespace GooglePlayGames
{
    public static class PlayGamesPlatform
    {
        public static void Activate() { Debug.Log("PlayGamesPlatform: activated"); }
    }
}
