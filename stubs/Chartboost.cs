// Stand-in for the Chartboost ad service (not on these machines): an interstitial is cached per
// location; showing a cached one plays it and raises didCloseInterstitial.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        public static readonly CBLocation Quests = new CBLocation("Quests");

        readonly string name;

        CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public static class Chartboost
    {
        static HashSet<CBLocation> cached = new HashSet<CBLocation>();

        public static event Action<CBLocation> didCloseInterstitial;
        public static Action<CBLocation> didClickInterstitial;

        public static void cacheInterstitial(CBLocation location)
        {
            cached.Add(location);
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return cached.Contains(location);
        }

        public static void showInterstitial(CBLocation location)
        {
            if (cached.Remove(location))
            {
                Debug.Log("Chartboost: " + location + " interstitial shown");
                // The close event fires at once inside showInterstitial, with nothing shown; the
                // real SDK raises it only after the player closes the ad.
                didCloseInterstitial?.Invoke(location);
            }
        }
    }
}
