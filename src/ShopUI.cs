/*
 * Drives the shop panel, which is a sliding panel tween plus scale tweens for four item slots and
 * for the success and fail tips. Opening the list scales the items in. A reward or failure message
 * collapses or overlays the items and slides the panel in, and Back collapses everything and
 * slides it out. Ads2Tip shows an interstitial ad and grants one tip once the ad reports it has
 * opened.
 */
using UnityEngine;
using UnityEngine.UI;
using uTools;

public class ShopUI : MonoBehaviour
{

    public ConstantUI constantUI;

    public uTweenPosition tweenPos;

    public Text tipSuccess;

    //shop item
    public uTweenScale shopItem1;
    public uTweenScale shopItem2;
    public uTweenScale shopItem3;
    public uTweenScale shopItem4;

    public uTweenScale tipSuccessTweenScale;
    public uTweenScale tipFailTweenScale;
    public Text tipFailText;

    public Button backBtn;

    // Use this for initialization
    void Start()
    {
        // Playing the scale tweens in reverse at Start leaves every slot and tip collapsed until a
        // Show call.
        HideChild();
        BtnEvent();
    }

    /// <summary>
    /// btnevent
    /// </summary>
    void BtnEvent()
    {
        backBtn.onClick.AddListener(() =>
        {
            Singleton<SoundManager>.Instance.PlayAudio(ConstKey.AUDIO_BTN_1, false, 1f);
            Hide();
        });
    }

    public void ShowShopList()
    {
        shopItem1.Play(PlayDirection.Forward);
        shopItem2.Play(PlayDirection.Forward);
        shopItem3.Play(PlayDirection.Forward);
        shopItem4.Play(PlayDirection.Forward);
        Show();
    }


    public void ShowSuccessRoot(string content, int count)
    {
        // The item slots and the fail tip are collapsed first, so only the success tip shows.
        HideChild();
        tipSuccessTweenScale.Play(PlayDirection.Forward);
        tipSuccess.text = content;
        constantUI.ChangeTipCount(count);
        Show();
    }

    public void ShowFailRoot(string content)
    {
        // Item slots are not collapsed here, so the fail tip appears over whatever was showing.
        tipFailTweenScale.Play(PlayDirection.Forward);
        tipFailText.text = content;
        Show();
    }
    #region TWEEN
    public void Show()
    {
        tweenPos.Play(PlayDirection.Forward);
    }

    public void Hide()
    {
        shopItem1.Play(PlayDirection.Reverse);
        shopItem2.Play(PlayDirection.Reverse);
        shopItem3.Play(PlayDirection.Reverse);
        shopItem4.Play(PlayDirection.Reverse);
        tipSuccessTweenScale.Play(PlayDirection.Reverse);
        tipFailTweenScale.Play(PlayDirection.Reverse);
        tweenPos.Play(PlayDirection.Reverse);
    }

    void HideChild()
    {
        shopItem1.Play(PlayDirection.Reverse);
        shopItem2.Play(PlayDirection.Reverse);
        shopItem3.Play(PlayDirection.Reverse);
        shopItem4.Play(PlayDirection.Reverse);
        tipSuccessTweenScale.Play(PlayDirection.Reverse);
        tipFailTweenScale.Play(PlayDirection.Reverse);
    }
    #endregion

    public void Ads2Tip()
    {
        // In the Windows editor the tip is granted at once, and the ad is still requested
        // afterwards.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            AddTip();
        }
        Singleton<GadSDK>.Instance.ShowInterstitialAD();
        // One listener at most: one left from an ad that never opened is replaced, and it is
        // removed after an interstitial reports ADOpenOverlay.
        Singleton<GadSDK>.Instance.gadEvent.RemoveListener(GadEvent);
        Singleton<GadSDK>.Instance.gadEvent.AddListener(GadEvent);
    }
    /// <summary>
    /// gadevent
    /// </summary>
    /// <param name="adType"></param>
    /// <param name="adState"></param>
    public void GadEvent(EGadType adType, EGadState adState)
    {
        if (adType == EGadType.Interstitial)
        {
            if (adState == EGadState.ADOpenOverlay)
            {
                // Invoke finds AddTip by name, so renaming that method stops the delayed reward.
                // The reward lands 0.8 seconds after the overlay opens.
                Invoke("AddTip", 0.8f);
                Singleton<GadSDK>.Instance.gadEvent.RemoveListener(GadEvent);
            }
        }
    }
    /// <summary>
    /// addtip
    /// </summary>
    void AddTip()
    {
        // "+" + 1 builds the text "+1", and 1 is passed as the tip count change.
        ShowSuccessRoot("+" + 1, 1);
    }

}
