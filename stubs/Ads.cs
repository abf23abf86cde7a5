// Stand-in for the ad services: each call prints one line instead of showing an ad.
using System;

public class AdsController
{
    public static AdsController instance = new AdsController();

    public void ShowBannerTR() => Console.WriteLine("ad banner top right");
    public void ShowBannerTL() => Console.WriteLine("ad banner top left");
    public void ShowIntertestial() => Console.WriteLine("ad interstitial");
}

public class AdmobScript
{
    public static AdmobScript instance = new AdmobScript();

    public void HideBannerView() => Console.WriteLine("ad banner hidden");
}
