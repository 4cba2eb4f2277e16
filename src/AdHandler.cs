/*
 * Starts ads through AdMobUnityPlugin when Unity runs Start; the static methods let other code
 * show or hide them.
 */
using UnityEngine;

public class AdHandler : MonoBehaviour
{
    private void Start()
    {
        AdMobUnityPlugin.StartAds();
    }

    private void Update()
    {
    }

    public static void ShowAds()
    {
        AdMobUnityPlugin.ShowAds();
    }

    public static void HideAds()
    {
        AdMobUnityPlugin.HideAds();
    }
}
