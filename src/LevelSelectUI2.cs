using UnityEngine;
using uTools;
using UnityEngine.UI;

/// <summary>
/// Level picker that slides in and out with a position tween and scales its level items with child
/// scale tweens.
/// </summary>
public class LevelSelectUI2 : MonoBehaviour {
    public StartUI startUI;
    public ConstantUI constantUI;
    public GamePlayManager gamePlay;
    public Button backBtn;
    public uTweenPosition tweenPosition;
    uTweenScale[] tweenScaleAry;

    public LevelItem[] levels;
    // Use this for initialization
    void Start() {
        // Cached once in Start, so scale tweens added under this object later are not driven by
        // ScaleToOne or ScaleToZero.
        tweenScaleAry = GetComponentsInChildren<uTweenScale>();
        levels = GetComponentsInChildren<LevelItem>();
        BtnEvent();
    }
    void BtnEvent() {
        //back
        backBtn.onClick.AddListener(() => {
            Singleton<SoundManager>.Instance.PlayAudio(ConstKey.AUDIO_MOVE_UP, false, 1f);
            Singleton<SoundManager>.Instance.PlayAudio(ConstKey.AUDIO_BTN_1, false, 1f);
            Hide();
        });
    }
    /// <summary>
    /// in
    /// </summary>
    public void Show() {
        gameObject.SetActive(true);
        // A deactivation handler left by a Hide whose tween is still running is dropped.
        tweenPosition.onFinished.RemoveAllListeners();
        tweenPosition.Play(PlayDirection.Reverse);
        ScaleToOne();
    }
    /// <summary>
    /// out
    /// </summary>
    public void Hide() {
        tweenPosition.Play(PlayDirection.Forward);
        // The listener removes itself and any others on finish, so repeated Hide calls do not
        // stack deactivation handlers.
        tweenPosition.onFinished.AddListener(() => {
            tweenPosition.onFinished.RemoveAllListeners();
            gameObject.SetActive(false);
        });
    }
    public void ScaleToZero() {
        for (int i = 0; i < tweenScaleAry.Length; i++) {
            tweenScaleAry[i].Play(PlayDirection.Reverse);
        }
    }
    public void ScaleToOne() {
        for (int i = 0; i < levels.Length; i++) {
            // Items are numbered from 1, so the first child item is level 1, the second level
            // 2, and so on in hierarchy order.
            levels[i].Init(i + 1, this, constantUI, gamePlay);
        }
        for (int j = 0; j < tweenScaleAry.Length; j++) {
            tweenScaleAry[j].Play(PlayDirection.Forward);
        }
    }
    // Update is called once per frame
    void Update() {
        // Keyboard shortcuts replay the item scale tweens.
        if (Input.GetKeyDown(KeyCode.Z)) {
            ScaleToZero();
        }
        if (Input.GetKeyDown(KeyCode.O)) {
            ScaleToOne();
        }
    }
}
