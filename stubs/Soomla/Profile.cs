// Stand-in for the Soomla profile (social login): initializing logs; no login ever happens.
using System;
using UnityEngine;

namespace Soomla.Profile
{
    public static class SoomlaProfile
    {
        public static void Initialize() { Debug.Log("SOOMLA SoomlaProfile: initialized; no login here"); }
    }

    public static class ProfileEvents
    {
        /// <summary>No login ever happens, so subscribers are never called and not kept.</summary>
        public static event Action<UserProfile, bool, string> OnLoginFinished { add { } remove { } }
    }

    public class UserProfile
    {
        public JSONObject toJSONObject() { return new JSONObject(); }
    }

    public class JSONObject
    {
        public string print(bool pretty) { return "{}"; }
    }
}
