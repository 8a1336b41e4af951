/*
 * On Start, fills the label and the stored link for the game chosen in moreGame, and hides the
 * item for a value with no case.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoreGameItem : MonoBehaviour {

    public MoreGame moreGame;

    public Button btn;
    public Text text;

    /// <summary>
    /// Only assigned in Init.
    /// </summary>
    string url = string.Empty;

    // Use this for initialization
    void Start() {
        // Init runs once here, so changing moreGame later does not update the label.
        Init();
    }
    /// <summary>
    /// init
    /// </summary>
    void Init() {
        // Each listed case sets text.text and url and leaves the object active.
        switch (moreGame) {
            case MoreGame.Fireworks:
                text.text = string.Empty;
                url = string.Empty;
                break;
            case MoreGame.CatMeow:
                text.text = string.Empty;
                url = string.Empty;
                break;
            case MoreGame.Dice:
                text.text = string.Empty;
                url = string.Empty;
                break;
            case MoreGame.Clock:
                text.text = string.Empty;
                url = string.Empty;
                break;
            case MoreGame.Animal:
                text.text = string.Empty;
                url = string.Empty;
                break;
            case MoreGame.MeowPiano:
                text.text = string.Empty;
                url = string.Empty;
                break;
            // Any enum value not listed above deactivates the item's GameObject.
            default:
                gameObject.SetActive(false);
                break;
        }
    }
}
