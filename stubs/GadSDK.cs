// Stand-in for GadSDK, the ad SDK (not rebuilt): no ad is fetched or shown. An interstitial is
// printed, and on a later frame gadEvent reports it opened, as the SDK does.
using System;
using UnityEngine.Events;

public enum EGadType
{
    Interstitial,
}

public enum EGadState
{
    ADOpenOverlay,
}

public class GadSDK
{
    public UnityEvent<EGadType, EGadState> gadEvent = new UnityEvent<EGadType, EGadState>();

    public void ShowInterstitialAD()
    {
        Console.WriteLine("[ad] interstitial shown");
        vp_Timer.In(0f, () => gadEvent.Invoke(EGadType.Interstitial, EGadState.ADOpenOverlay));
    }
}
