/*
 * Shows a shop entry's tip count and price, and for a free entry asks ShopUI to run the ad reward
 * when bought.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{

    public Button buyBtn;
    public string id;
    public int tipCount;
    public float price;
    public Text tipCountText;
    public Text priceText;


    public ShopUI shopUI;


    // Use this for initialization
    void Start()
    {
        Init();
        BtnEvent();
    }

    /// <summary>
    /// init
    /// </summary>
    void Init()
    {
        tipCountText.text = "+ " + tipCount.ToString();
        // Example: tipCount 3 and price 0 show "+ 3" and "Free". A negative price also shows
        // "Free".
        if (price > 0f)
        {
            priceText.text = price.ToString() + "$";
        }
        else
        {
            priceText.text = "Free";
        }
    }

    /// <summary>
    /// btnevent
    /// </summary>
    void BtnEvent()
    {
        buyBtn.onClick.AddListener(() =>
        {
            Singleton<SoundManager>.Instance.PlayAudio(ConstKey.AUDIO_BTN_1, false, 1f);
            // Only an exact price of 0 reacts; any other price just plays the click sound.
            if (price == 0f)
            {
                shopUI.Ads2Tip();
            }

        });
    }
}
