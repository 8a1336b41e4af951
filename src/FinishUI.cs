using UnityEngine;
using UnityEngine.UI;
using uTools;

/// <summary>
/// Win panel: next goes on to the following level, replay plays this one again.
/// </summary>
public class FinishUI : MonoBehaviour
{
    public ConstantUI constantUI;
    public GamePlayManager gamePlay;

    public uTweenPosition tweenPos;

    public Button nextBtn;
    public Button replayBtn;

    // Use this for initialization
    void Start()
    {
        BtnEvent();
    }

    /// <summary>
    /// btnevent
    /// </summary>
    void BtnEvent()
    {
        nextBtn.onClick.AddListener(() =>
        {
            Singleton<SoundManager>.Instance.PlayAudio(ConstKey.AUDIO_BTN_1, false, 1f);
            Hide();
            gamePlay.NextLevel();
        });
        replayBtn.onClick.AddListener(() =>
        {
            Singleton<SoundManager>.Instance.PlayAudio(ConstKey.AUDIO_BTN_1, false, 1f);
            Hide();
            gamePlay.Replay();
        });
    }

    public void ShowFinish()
    {
        tweenPos.Play(PlayDirection.Forward);
    }

    void Hide()
    {
        tweenPos.Play(PlayDirection.Reverse);
    }
}
