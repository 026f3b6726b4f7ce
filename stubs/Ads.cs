// Stand-ins for the ad services (AdMob, Unity Ads, Chartboost), not the real SDKs: each call prints one
// line naming the service and what was asked for. No ad is shown.
using System;

public class AdmobScript
{
    public static AdmobScript instance = new AdmobScript();
    public void showInterstitial() => Console.WriteLine("ad: AdMob interstitial");
    public static void Hidee() => Console.WriteLine("ad: AdMob banner hidden");
    public static void BannerBC() => Console.WriteLine("ad: AdMob banner shown");
}

public static class UnityAdsHelper
{
    public static void ShowAd() => Console.WriteLine("ad: Unity Ads video");
}

namespace ChartboostSDK
{
    public enum CBLocation { Default }

    public static class Chartboost
    {
        public static void showInterstitial(CBLocation location) =>
            Console.WriteLine("ad: Chartboost interstitial at " + location);
    }
}
