// Stand-in for the AdColony ad SDK: no network, configured zones answer at once with an ad, showing it prints.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AdColony
{
    public class AppOptions
    {
    }

    public class InterstitialAd
    {
        public string ZoneId;
        public bool Expired;
    }

    public static class Ads
    {
        public static event Action<InterstitialAd> OnRequestInterstitial;
        public static event Action<string, bool, string, int> OnRewardGranted;
        public static event Action<InterstitialAd> OnExpiring;

        // The network's own setting of which zones reward (V4VC); the scene fills it.
        public static List<string> RewardedZones = new List<string>();
        const string RewardName = "reward";
        const int RewardAmount = 1;

        static string appId;
        static readonly List<string> zones = new List<string>();

        static Ads()
        {
            Engine.Resetting += () =>
            {
                appId = null;
                zones.Clear();
                RewardedZones.Clear();
                OnRequestInterstitial = null;
                OnRewardGranted = null;
                OnExpiring = null;
            };
        }

        /// <summary>
        /// The options argument is ignored in this stub, unlike the AdColony SDK, which applies the
        /// options at configure time.
        /// </summary>
        public static void Configure(string appId, AppOptions options, string[] zoneIds)
        {
            Ads.appId = appId;
            zones.Clear();
            if (zoneIds != null)
                foreach (string z in zoneIds)
                    if (!string.IsNullOrEmpty(z)) zones.Add(z);
            Engine.Print("[ads] AdColony configured app " + appId + " with zones " + string.Join(", ", zones));
        }

        public static void RequestInterstitialAd(string zoneId)
        {
            if (appId == null || string.IsNullOrEmpty(zoneId) || !zones.Contains(zoneId))
            {
                Engine.Print("[ads] AdColony has no ad for zone " + zoneId + ": zone not configured");
                return;
            }
            Engine.Print("[ads] AdColony loaded an ad for zone " + zoneId);
            if (OnRequestInterstitial != null) OnRequestInterstitial(new InterstitialAd { ZoneId = zoneId });
        }

        // An ad plays once: after showing it expires, so the caller has to request another.
        public static void ShowAd(InterstitialAd ad)
        {
            if (ad == null || ad.Expired)
            {
                Engine.Print("[ads] AdColony cannot show an expired ad");
                return;
            }
            ad.Expired = true;
            Engine.Print("[ads] AdColony shows video in zone " + ad.ZoneId);
            // This stub always reports the reward as a success with a fixed name and amount,
            // unlike AdColony, which takes both from the zone's settings on the network.
            if (RewardedZones.Contains(ad.ZoneId) && OnRewardGranted != null)
                OnRewardGranted(ad.ZoneId, true, RewardName, RewardAmount);
            if (OnExpiring != null) OnExpiring(ad);
        }
    }
}
