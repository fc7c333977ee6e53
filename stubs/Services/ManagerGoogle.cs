// Stand-in for the ad wrapper ManagerGoogle: shows no ads, only writes each call it gets.
using UnityEngine;

public class ManagerGoogle
{
    public static readonly ManagerGoogle Instance = new ManagerGoogle();

    static void Say(string call)
    {
        Host.Out.WriteLine("[ads] " + call);
    }

    public void ShowSmallBanner() => Say("ShowSmallBanner");
    public void HideSmallBanner() => Say("HideSmallBanner");
    public void ShowFullscreenBanner() => Say("ShowFullscreenBanner");
    public void LoadInterstitialAd() => Say("LoadInterstitialAd");
}
