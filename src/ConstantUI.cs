using UnityEngine;
using UnityEngine.UI;
using uTools;

/// <summary>
/// In-game bar: the level number, the hint button with the hint count, and the home button.
/// </summary>
public class ConstantUI : MonoBehaviour
{
    public ShopUI shopUI;
    public TipUI tipUI;
    public StartUI startUI;
    public GamePlayManager gamePlay;

    /// <summary>
    /// The hint button's tween, played at each level start.
    /// </summary>
    public uTweenScale tipTween;
    public uTweenPosition tweenPos;

    public Button tipBtn;
    public Button homeBtn;
    public Text levelText;
    public Text tipCountText;

    int curLevel;

    // Use this for initialization
    void Start()
    {
        ChangeTipCount(0);
        BtnEvent();
    }

    /// <summary>
    /// btnevent
    /// </summary>
    void BtnEvent()
    {
        // A hint is spent on the current level; with none left the shop opens instead.
        tipBtn.onClick.AddListener(() =>
        {
            Singleton<SoundManager>.Instance.PlayAudio(ConstKey.AUDIO_BTN_1, false, 1f);
            if (PlayerPrefs.GetInt(ConstKey.TIP_COUNT, 0) > 0)
            {
                ChangeTipCount(-1);
                tipUI.Show(curLevel);
            }
            else
            {
                shopUI.ShowShopList();
            }
        });
        homeBtn.onClick.AddListener(() =>
        {
            Singleton<SoundManager>.Instance.PlayAudio(ConstKey.AUDIO_BTN_1, false, 1f);
            gamePlay.EndLevel();
            tipTween.Play(PlayDirection.Reverse);
            tweenPos.Play(PlayDirection.Reverse);
            startUI.BtnToOne();
            startUI.SetLeftLevelCount();
        });
    }

    public void SetCurLevel(int id)
    {
        curLevel = id;
        levelText.text = id.ToString();
    }

    /// <summary>
    /// Adds count to the kept hint count and shows the sum.
    /// </summary>
    public void ChangeTipCount(int count)
    {
        int tipCount = PlayerPrefs.GetInt(ConstKey.TIP_COUNT, 0) + count;
        PlayerPrefs.SetInt(ConstKey.TIP_COUNT, tipCount);
        tipCountText.text = tipCount.ToString();
    }

    /// <summary>
    /// Brings in the in-game controls.
    /// </summary>
    public void Play_UI()
    {
        tweenPos.Play(PlayDirection.Forward);
    }
}
