// Stand-in for the Chartboost ad SDK (ChartboostSDK): no network, it prints what it would show.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");

        readonly string name;

        public CBLocation(string name) { this.name = name; }

        public override string ToString() { return name; }
    }

    public static class Chartboost
    {
        public static event Action<CBLocation, int> didCompleteRewardedVideo;

        static readonly HashSet<CBLocation> cachedVideos = new HashSet<CBLocation>();

        static Chartboost()
        {
            Engine.Resetting += () =>
            {
                cachedVideos.Clear();
                didCompleteRewardedVideo = null;
            };
        }

        public static void showInterstitial(CBLocation location)
        {
            Engine.Print("[ads] Chartboost shows interstitial at " + location);
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
            cachedVideos.Add(location);
            Engine.Print("[ads] Chartboost caches rewarded video at " + location);
        }

        public static bool hasRewardedVideo(CBLocation location)
        {
            return cachedVideos.Contains(location);
        }

        public static void showRewardedVideo(CBLocation location)
        {
            if (!cachedVideos.Remove(location))
            {
                Engine.Print("[ads] Chartboost has no rewarded video ready at " + location);
                return;
            }
            Engine.Print("[ads] Chartboost shows rewarded video at " + location);
            // This stub always passes 0 as the reward, unlike Chartboost, which passes the amount
            // set for the location.
            if (didCompleteRewardedVideo != null) didCompleteRewardedVideo(location, 0);
        }
    }
}
