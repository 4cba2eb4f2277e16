// Stand-in for the AdMob banner plug-in: no ad is fetched; it prints when the banner is shown or hidden.
using System;

public static class AdMobUnityPlugin
{
	public static bool shown;

	public static void StartAds() { Console.WriteLine("ads: started"); }
	public static void ShowAds() { shown = true; Console.WriteLine("ads: banner shown"); }
	public static void HideAds() { shown = false; Console.WriteLine("ads: banner hidden"); }
}
