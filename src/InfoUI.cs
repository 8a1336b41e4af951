using UnityEngine;
using UnityEngine.UI;
using uTools;

/// <summary>
/// Info page that slides in with a position tween.
/// </summary>
public class InfoUI : MonoBehaviour {
    public uTweenPosition tweenPos;

    public Button backBtn;
    // Use this for initialization
    void Start() {
        BtnEvent();
    }
    /// <summary>
    /// btnevent
    /// </summary>
    void BtnEvent() {
        backBtn.onClick.AddListener(() => {
            Singleton<SoundManager>.Instance.PlayAudio(ConstKey.AUDIO_MOVE_UP, false, 1f);
            Singleton<SoundManager>.Instance.PlayAudio(ConstKey.AUDIO_BTN_1, false, 1f);
            Hide();
        });
    }

    public void Show() {
        tweenPos.Play(PlayDirection.Forward);
    }

    public void Hide() {
        tweenPos.Play(PlayDirection.Reverse);
    }
}
