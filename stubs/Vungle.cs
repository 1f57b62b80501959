// Stand-in for the Vungle ad service (not on these machines): an ad is available after init; playing
// it raises the started, viewed and ended events, then the next ad is cached.
using System;
using UnityEngine;

public static class VungleAndroid
{
    public static void init(string appId)
    {
        Vungle.available = true;
    }

    public static void playAd(bool incentivized, string user)
    {
        if (Vungle.available)
        {
            Vungle.Play();
        }
    }
}

public static class Vungle
{
    internal static bool available;

    public static event Action onAdStartedEvent;
    public static event Action onAdEndedEvent;
    public static event Action<double, double> onAdViewedEvent;
    public static event Action onCachedAdAvailableEvent;

    public static bool isAdvertAvailable()
    {
        return available;
    }

    internal static void Play()
    {
        Debug.Log("Vungle: ad played");
        onAdStartedEvent?.Invoke();
        onAdViewedEvent?.Invoke(30.0, 30.0);
        onAdEndedEvent?.Invoke();
        onCachedAdAvailableEvent?.Invoke();
    }
}
