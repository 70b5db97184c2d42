// Stand-in for the ads SDK that AdManager calls (no ads service here): it prints what it is asked
// to start and to show.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Initialize(string gameId)
        {
            Console.WriteLine("[Ads] initialized " + gameId);
        }

        public static void Show(string placementId)
        {
            Console.WriteLine("[Ads] showing " + placementId);
        }
    }
}
