// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no network, it prints what it would show.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static string gameId;

        static Advertisement()
        {
            Engine.Resetting += () => gameId = null;
        }

        static bool isInitialized { get { return !string.IsNullOrEmpty(gameId); } }

        public static void Initialize(string gameId)
        {
            if (string.IsNullOrEmpty(gameId))
            {
                Engine.Print("[ads] UnityAds not initialized: no game id");
                return;
            }
            Advertisement.gameId = gameId;
            Engine.Print("[ads] UnityAds initialized with game id " + gameId);
        }

        /// <summary>
        /// The zone id is ignored: every zone reads ready once a game id is set, where Unity Ads
        /// reports whether that zone has an ad loaded.
        /// </summary>
        public static bool IsReady(string zoneId)
        {
            return isInitialized;
        }

        public static void Show(string zoneId)
        {
            Show(zoneId, null);
        }

        public static void Show(string zoneId, ShowOptions options)
        {
            if (!isInitialized)
            {
                Engine.Print("[ads] UnityAds cannot show zone " + zoneId + ": not initialized");
                if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Failed);
                return;
            }
            Engine.Print("[ads] UnityAds shows video in zone " + zoneId);
            if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
        }
    }
}
