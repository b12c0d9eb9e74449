// Stand-in for the ad services the scripts call (the mediator, the handler and the splash caller):
// nothing is shown. Each request is recorded in AdMediator.requests and printed ("ad: interstitial").
using System;
using System.Collections.Generic;

public static class AdMediator
{
    public static readonly List<string> requests = new List<string>();

    internal static void Ask(string ad)
    {
        requests.Add(ad);
        Console.WriteLine("ad: " + ad);
    }

    public static void showInterstitial() => Ask("interstitial");
    public static void showVideo() => Ask("video");
}

public static class AddsCalling
{
    public static void SplasAds() => AdMediator.Ask("splash");
}

namespace AddsHandlerReference
{
    public static class AddsHandler
    {
        public static void SetSplashPreferences() => AdMediator.Ask("splash preferences");
        public static void ScreenNeverSleep() => AdMediator.Ask("screen never sleeps");
        public static void ChacheChartBoost() => AdMediator.Ask("cached interstitial");
        public static void ShowBannerAdd() => AdMediator.Ask("banner");
        public static void ShowUnityAddVideo() => AdMediator.Ask("video ad");
        public static void SaveMeAdds() => AdMediator.Ask("save-me");
    }
}
