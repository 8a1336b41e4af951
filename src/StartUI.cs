/*
 * Runs the start menu. At Start it counts launches in PlayerPrefs and wires the menu buttons to
 * the level select, info, story and shop panels. It also shows how many of the 60 levels are still
 * uncleared. When none are left, the hidden-level button comes alive and opens a special level
 * after the menu buttons scale out. The story button pulses while StoryUI reports unread story,
 * and StoryUI.Hide calls SetLeftLevelCount again to refresh both.
 */
using UnityEngine;
using UnityEngine.UI;
using uTools;

public class StartUI : MonoBehaviour
{
    public GamePlayManager gamePlay;

    public LevelSelectUI2 levelSelectUI;
    public ConstantUI constantUI;
    public StoryUI storyUI;
    public InfoUI infoUI;


    public Button playBtn;
    public Button hideLevelBtn;
    public Button infoBtn;
    public Button storyBtn;
    public Button shopBtn;


    public uTweenRotation tweenRotation;
    public Text leftLevelCount;
    int leftLevelCount_;


    public uTweenAlpha newStoryAlpha;


    public uTweenScale[] tweenScales;

    int enterGameCount;

    // Use this for initialization
    void Start()
    {
        // enterGameCount keeps the value read before the increment: a first launch reads 0 and
        // stores 1.
        enterGameCount = PlayerPrefs.GetInt(ConstKey.ENTER_GAME_COUNT, 0);

        PlayerPrefs.SetInt(ConstKey.ENTER_GAME_COUNT, enterGameCount + 1);
        //get child
        tweenScales = GetComponentsInChildren<uTweenScale>();
        BtnEvent();
        Singleton<SoundManager>.Instance.PlayMusic(ConstKey.AUDIO_BACKGROUND_START, false, 0.5f);
    }

    /// <summary>
    /// btnevent
    /// </summary>
    void BtnEvent()
    {
        playBtn.onClick.AddListener(() =>
        {
            Singleton<SoundManager>.Instance.PlayAudio(ConstKey.AUDIO_MOVE_UP, false, 1f);
            Singleton<SoundManager>.Instance.PlayAudio(ConstKey.AUDIO_BTN_1, false, 1f);
            levelSelectUI.Show();
        });
        infoBtn.onClick.AddListener(() =>
        {
            Singleton<SoundManager>.Instance.PlayAudio(ConstKey.AUDIO_MOVE_UP, false, 1f);
            Singleton<SoundManager>.Instance.PlayAudio(ConstKey.AUDIO_BTN_1, false, 1f);
            infoUI.Show();
        });

        storyBtn.onClick.AddListener(() =>
        {
            Singleton<SoundManager>.Instance.PlayAudio(ConstKey.AUDIO_MOVE_UP, false, 1f);
            Singleton<SoundManager>.Instance.PlayAudio(ConstKey.AUDIO_BTN_1, false, 1f);
            storyUI.Show();
        });

        shopBtn.onClick.AddListener(() =>
        {
            Singleton<SoundManager>.Instance.PlayAudio(ConstKey.AUDIO_MOVE_UP, false, 1f);
            Singleton<SoundManager>.Instance.PlayAudio(ConstKey.AUDIO_BTN_1, false, 1f);
            // The shop panel is reached through the level select's ConstantUI reference.
            levelSelectUI.constantUI.shopUI.ShowShopList();
        });
        SetLeftLevelCount();
        // Invoke finds CallRateUs by name, 3.6 seconds after the buttons are wired.
        Invoke("CallRateUs", 3.6f);
    }

    void CallRateUs()
    {
        
    }
    /// <summary>
    /// count the levels left
    /// </summary>
    public void SetLeftLevelCount()
    {
        // Level keys are LEVEL_NAME formatted with 1 to 60, and a stored 1 marks a cleared level.
        // With 58 cleared, the label reads "2".
        int tempCount = 60;
        for (int i = 0; i < 60; i++)
        {
            if (PlayerPrefs.GetInt(string.Format(ConstKey.LEVEL_NAME, i + 1), 0) == 1)
            {
                tempCount--;
            }
        }
        leftLevelCount_ = tempCount;
        if (tempCount > 0)
        {
            leftLevelCount.text = tempCount.ToString();
        }
        else
        {
            leftLevelCount.text = "?";
            hideLevelBtn.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            leftLevelCount.color = Color.green;
            tweenRotation.Play(PlayDirection.Forward);
            // Existing runtime listeners are removed first, so repeated calls leave only one
            // handler on the button.
            hideLevelBtn.onClick.RemoveAllListeners();
            hideLevelBtn.onClick.AddListener(() =>
            {
                BtnToZero();
                Debug.Log("hide level open");
                // StartHideLevel runs 0.5 seconds after the menu buttons begin scaling out, and
                // Invoke finds it by name.
                Invoke("StartHideLevel", 0.5f);
            });
        }
        if (storyUI.NewStory())
        {
            newStoryAlpha.Play(PlayDirection.Forward);
        }
        else
        {
            // With no new story, the badge tween is switched off and the story button is drawn at
            // 0.8 alpha.
            newStoryAlpha.enabled = false;
            storyBtn.image.color = new Color(1, 1, 1, 0.8f);
        }
    }

    public void BtnToZero()
    {
        for (int i = 0; i < tweenScales.Length; i++)
        {
            tweenScales[i].Play(PlayDirection.Reverse);
        }
    }

    public void BtnToOne()
    {
        for (int i = 0; i < tweenScales.Length; i++)
        {
            tweenScales[i].Play(PlayDirection.Forward);
        }
    }
    void StartHideLevel()
    {
        gamePlay.StartLevel(ConstKey.HIDE_LEVEL_INDEX);
        constantUI.Play_UI();
    }

}
