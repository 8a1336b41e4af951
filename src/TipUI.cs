/*
 * Shows the hint panel for a level. Each DragAndDrop child is found by its GameObject name. Show
 * resets, marks and reskins the children named in the level's bottom data, then slides the panel
 * in. Hide reverses their scale tweens using the data kept from the last Show and slides the panel
 * out.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using uTools;

public class TipUI : MonoBehaviour
{

    public GamePlayManager gamePlay;
    public Button backBtn;
    public DragAndDrop[] imageArr;

    public uTweenPosition tweenPos;

    Dictionary<string, DragAndDrop> imageDic = new Dictionary<string, DragAndDrop>();

    ItemData data;

    // Use this for initialization
    void Start()
    {
        imageArr = GetComponentsInChildren<DragAndDrop>();
        for (int i = 0; i < imageArr.Length; i++)
        {
            // Dictionary.Add throws on a repeated name, so child names must be unique.
            imageDic.Add(imageArr[i].gameObject.name, imageArr[i]);
        }
        BtnEvent();
    }

    void BtnEvent()
    {
        backBtn.onClick.AddListener(() =>
        {
            Singleton<SoundManager>.Instance.PlayAudio(ConstKey.AUDIO_BTN_1, false, 1f);
            Hide();
        });
    }
    /// <summary>
    /// show
    /// </summary>
    public void Show(int id)
    {
        data = gamePlay.GetLevelDataById(id);
        if (data != null)
        {
            for (int i = 0; i < data.bottomData.Count; i++)
            {
                // Entries whose name matches no child are skipped.
                if (imageDic.ContainsKey(data.bottomData[i].backName))
                {
                    imageDic[data.bottomData[i].backName].Reset2();
                    imageDic[data.bottomData[i].backName].hint = true;
                    if (data.bottomMoveRight)
                    {
                        imageDic[data.bottomData[i].backName].MoveRight60();
                    }
                    // Sprites load from Resources under "Tile/". A missing asset leaves a null
                    // sprite, since the as cast yields null.
                    imageDic[data.bottomData[i].backName].GetComponent<Image>().sprite = Resources.Load("Tile/" + data.bottomData[i].hintImagePath, typeof(Sprite)) as Sprite;
                    imageDic[data.bottomData[i].backName].tweenScale.Play(PlayDirection.Reverse);
                }
            }
        }
        else
        {
            // The panel still slides in, with no hints changed.
            Debug.LogError("id : " + id + "     is null");
        }
        tweenPos.Play(PlayDirection.Forward);
    }
    /// <summary>
    /// hide
    /// </summary>
    public void Hide()
    {
        // data is the level from the last Show, so Hide restores the same children that Show
        // changed.
        if (data != null)
        {
            for (int i = 0; i < data.bottomData.Count; i++)
            {
                if (imageDic.ContainsKey(data.bottomData[i].backName))
                {
                    imageDic[data.bottomData[i].backName].tweenScale.Play(PlayDirection.Forward);
                }
            }
        }
        tweenPos.Play(PlayDirection.Reverse);
    }

    // Update is called once per frame
    void Update()
    {
        // Keys T and Y open the hints for levels 3 and 2 directly.
        if (Input.GetKeyDown(KeyCode.T))
        {
            Show(3);
        }
        if (Input.GetKeyDown(KeyCode.Y))
        {
            Show(2);
        }
    }
}
