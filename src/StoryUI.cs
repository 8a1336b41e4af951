/*
 * Shows the story text unlocked by cleared levels, and tracks in PlayerPrefs "story_max" how far
 * the player has read so StartUI can flag new story. GetStory records the read point each time
 * Show builds the text. NewStory compares the cleared levels against that point.
 */
using UnityEngine;
using UnityEngine.UI;
using uTools;

public class StoryUI : MonoBehaviour {
    public GamePlayManager gamePlayManager;

    public StartUI startUI;

    public uTweenPosition tweenPos;

    public Text titleText;
    public Text contentText;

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
    /// <summary>
    /// show
    /// </summary>
    public void Show() {
        titleText.text = "When you are old";
        contentText.text = GetStory();
        tweenPos.Play(PlayDirection.Forward);
    }

    public void Hide() {
        tweenPos.Play(PlayDirection.Reverse);
        // Refreshing StartUI here clears its new-story badge, since Show has already advanced
        // story_max.
        startUI.SetLeftLevelCount();
    }
    /// <summary>
    /// get story
    /// </summary>
    public string GetStory() {
        string content = string.Empty;

        // Only the leading run of cleared levels counts: with levels 1, 2 and 4 cleared, two lines
        // are built and story_max becomes 2.
        for (int j = 0; j < gamePlayManager.levelData.levelDatas.Length; j++) {
            ItemData data = gamePlayManager.GetLevelDataById(j + 1);
            if (data != null && PlayerPrefs.GetInt(string.Format(ConstKey.LEVEL_NAME, j + 1), 0) == 1) {
                content += "9999999999999" + '\n';

                PlayerPrefs.SetInt("story_max", j + 1);
                continue;
            } else {
                break;
            }
        }
        content = content.Replace('_', ' ');
        return content;
    }
    /// <summary>
    /// is new story
    /// </summary>
    /// <returns></returns>
    public bool NewStory() {
        bool isNew = false;
        // Defaults to 1, so clearing only level 1 never counts as new.
        int maxIndex = PlayerPrefs.GetInt("story_max", 1);
        for (int j = 0; j < gamePlayManager.levelData.levelDatas.Length; j++) {
            ItemData data = gamePlayManager.GetLevelDataById(j + 1);
            if (data != null && PlayerPrefs.GetInt(string.Format(ConstKey.LEVEL_NAME, j + 1), 0) == 1) {
                // Unlike GetStory, this scan skips over gaps, so a cleared level past an uncleared
                // one still counts.
                if (j + 1 > maxIndex) {
                    isNew = true;
                    break;
                }
            }
        }
        return isNew;
    }
}
