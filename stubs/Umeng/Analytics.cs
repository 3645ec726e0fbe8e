// Stand-in for the Umeng analytics SDK (a service that can't be had here): records the game's events in order
// and, with logging on, prints each as `umeng: EVENT ARGUMENT`.
using System;
using System.Collections.Generic;

namespace Umeng
{
    public static class Analytics
    {
        public static readonly List<string> events = new List<string>();
        static bool logEnabled;

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) => Record("StartWithAppKeyAndChannelId", appKey);

        public static void SetLogEnabled(bool value) => logEnabled = value;

        internal static void Record(string name, string argument)
        {
            events.Add($"{name} {argument}");
            if (logEnabled)
            {
                Console.WriteLine($"umeng: {name} {argument}");
            }
        }
    }

    public static class GA
    {
        public static void StartLevel(string level) => Analytics.Record("StartLevel", level);

        public static void FinishLevel(string level) => Analytics.Record("FinishLevel", level);
    }
}
