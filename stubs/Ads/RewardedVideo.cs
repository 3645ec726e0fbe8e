// Stand-in for the rewarded-video ad network (not rebuilt): shows no ad, prints `ad: shown` and reports the
// ad watched to the callback it is given.
using System;

namespace Ads
{
    public static class RewardedVideo
    {
        public static void Show(Action watched)
        {
            Console.WriteLine("ad: shown");
            watched();
        }
    }
}
