// Stand-in for the Chartboost ad SDK: no ad is ever cached or shown, so no rewarded video is
// ever available. It keeps the custom id and the requests it was given.
using System.Collections.Generic;

namespace ChartboostSDK
{
    public sealed class CBLocation
    {
        private readonly string name;
        private CBLocation(string name) { this.name = name; }
        public static readonly CBLocation Default = new CBLocation("Default");
        public override string ToString() { return name; }
    }

    public static class Chartboost
    {
        /// <summary>The id the game set for this player.</summary>
        public static string customId { get; private set; }
        /// <summary>Each request the game made: "cache:Default", "show:Default".</summary>
        public static readonly List<string> requests = new List<string>();

        public static void setCustomId(string id) { customId = id; }
        public static bool hasRewardedVideo(CBLocation location) { return false; }
        public static void cacheRewardedVideo(CBLocation location) { requests.Add("cache:" + location); }
        public static void showRewardedVideo(CBLocation location) { requests.Add("show:" + location); }
    }
}
