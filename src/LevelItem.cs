using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One level in the picker: its number, a mark when solved, and a button that starts it.
/// </summary>
public class LevelItem : MonoBehaviour
{
    public Button btn;
    public Text levelText;
    public GameObject solvedMark;

    int id;
    ConstantUI constantUI;
    GamePlayManager gamePlay;

    /// <summary>
    /// Runs at every Show of the picker, so the old listener is dropped first.
    /// </summary>
    public void Init(int id, LevelSelectUI2 levelSelectUI, ConstantUI constantUI, GamePlayManager gamePlay)
    {
        this.id = id;
        this.constantUI = constantUI;
        this.gamePlay = gamePlay;

        levelText.text = id.ToString();
        solvedMark.SetActive(PlayerPrefs.GetInt(string.Format(ConstKey.LEVEL_NAME, id), 0) == 1);

        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            Singleton<SoundManager>.Instance.PlayAudio(ConstKey.AUDIO_BTN_1, false, 1f);
            levelSelectUI.Hide();
            levelSelectUI.startUI.BtnToZero();
            // Like the hidden level, the level starts once the menu buttons have scaled down.
            Invoke("StartLevel", 0.5f);
        });
    }

    void StartLevel()
    {
        gamePlay.StartLevel(id);
        constantUI.Play_UI();
    }
}
