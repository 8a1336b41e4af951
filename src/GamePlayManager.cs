/*
 * Runs levels on the DragAndDrop slots found under this object, which Start indexes by GameObject
 * name and hides at zero scale. StartLevel fetches the level's ItemData, places pooled tiles into
 * the named top slots, gives bottom slots their expected tile ids and any pre-placed hint tiles,
 * and grows the used slots with their tweens. Every release in a slot calls JudgeResult, which
 * records a win and schedules the finish screen. EndLevel resets the used slots, whose tiles then
 * return to imageItemPool, and NextLevel or Replay start a level half a second later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using uTools;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class GamePlayManager : MonoBehaviour
{
	public FinishUI finishUI;
    public GameObject insImageItem;
    public uTweenAlpha level_1_Tween,level_2_Tween;
    

    /// <summary>
    /// Keys are slot GameObject names, matched against backName in level data; the Add in Start
    /// throws if two slots share a name.
    /// </summary>
    public Dictionary<string, DragAndDrop> dragAndDropDic = new Dictionary<string, DragAndDrop>();

    private List<DragAndDrop> topDragAndDrop = new List<DragAndDrop>();
    private List<DragAndDrop> bottomDragAndDrop = new List<DragAndDrop>();

    public LevelData levelData;

    public DragAndDrop[] dragAndDrop;
    public ItemData curLevelData;

    public List<ImageItem> imageItemPool = new List<ImageItem>();

    public int curLevel;

    private float lastShowAdTime;

    // Use this for initialization
    void Start()
    {
        dragAndDrop = GetComponentsInChildren<DragAndDrop>();
        for (int i = 0; i < dragAndDrop.Length; i++)
        {
            dragAndDropDic.Add(dragAndDrop[i].gameObject.name, dragAndDrop[i]);
            dragAndDrop[i].gamePlayManager = this;
            dragAndDrop[i].transform.localScale = Vector3.zero;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // 1 level1
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            StartLevel(1);
        }

        // 2 level2
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            StartLevel(2);
        }
        
    }

    public bool win;

    public void StartLevel(int id)
    {
        
      

        // Ids up to 27 use AUDIO_BACKGROUND_1, 28 to 40 use AUDIO_BACKGROUND_2 and higher ids
        // AUDIO_BACKGROUND_3; level 30, for example, falls in the second band.
        if (id <= 27)
        {
            PlayBgm(ConstKey.AUDIO_BACKGROUND_1);
        }
        else if (id <= 40)
        {
            PlayBgm(ConstKey.AUDIO_BACKGROUND_2);
        }
        else
        {
            PlayBgm(ConstKey.AUDIO_BACKGROUND_3);
        }
          
     

        win = false;

        curLevel = id;
        
       finishUI.constantUI.SetCurLevel(id);

        // The id must exist in levelData, since the result is dereferenced below; NextLevel checks
        // this before calling.
        curLevelData = GetLevelDataById(id);

        curLevelData.story = "999999999999";
        
        SetTopItems(curLevelData.topData);
        SetBottomItems(curLevelData.bottomData);

        if (curLevel == 1)
        {
            level_1_Tween.Play(PlayDirection.Forward);
        }else if (curLevel== 2)
        {
            level_2_Tween.Play(PlayDirection.Forward);
        }

        finishUI.constantUI.tipTween.Play(PlayDirection.Forward);

        // Levels 5, 15, 25 and so on free unused assets one second after starting.
        if (id%10 == 5)
        {
            Invoke("CollectGarbage",1f);
  
        }
       

    }
    public void PlayBgm(string name)
    {
        // Music restarts only when the band changes, so consecutive levels in one band keep the
        // track playing.
        if (Singleton<SoundManager>.Instance.musicChannel.clip.name != name )
        {
            Singleton<SoundManager>.Instance.PlayMusic(name, true, 0.5f);
        }
    }

    public void EndLevel()
    {
       
        HideLevel1_2Tip();
        foreach (var d in topDragAndDrop)
        {
            d.Reset();
        }

        foreach (var d in bottomDragAndDrop)
        {
            d.Reset();
        }
       
        // Emptied so the next StartLevel fills them again from its own level data.
        topDragAndDrop.Clear();
        bottomDragAndDrop.Clear();

       
       
    }

    public void NextLevel()
    {
        // Checked before EndLevel, so on the last level the board is left as it is.
        if (GetLevelDataById(curLevel + 1) == null)
        {
            Debug.LogError("Next level is null : ");
            return;
        }
            
        EndLevel();
        Invoke("NextLevel2", 0.5f);
    }

    void NextLevel2()
    {
        StartLevel(curLevel + 1);
    }

    public void Replay()
    {
        EndLevel();
        Invoke("Replay2", 0.5f);
    }

    void Replay2()
    {
        StartLevel(curLevel);
    }


    void SetTopItems(List<ItemTopData> topDatas)
    {
        foreach (var i in topDatas)
        {
            ImageItem imageItem = GetImageItemInPool();
            GameObject lImageItem = imageItem.gameObject;
            imageItem.Init(i);
            // backName must match a slot name, or this lookup throws KeyNotFoundException.
            var dragAndDrop = dragAndDropDic[i.backName];
            dragAndDrop.tweenScale.Play(PlayDirection.Forward);
            lImageItem.transform.parent = dragAndDrop.transform;
            lImageItem.transform.localPosition = Vector3.zero;
            lImageItem.transform.localScale = Vector3.one;
            if (curLevelData.topMoveRight)
            {
                dragAndDrop.MoveRight60();
            }

            topDragAndDrop.Add(dragAndDrop);
        }
    }

    void SetBottomItems(List<ItemBottomData> bottomDatas)
    {
        foreach (var i in bottomDatas)
        {
            var dragAndDrop = dragAndDropDic[i.backName];
           
            dragAndDrop.ImageId = i.imageId;
            dragAndDrop.tweenScale.Play(PlayDirection.Forward);
            if (curLevelData.bottomMoveRight)
            {
                dragAndDrop.MoveRight60();
            }

            bottomDragAndDrop.Add(dragAndDrop);

            // Non-hint bottom slots stay empty and only store their expected id; a hint slot gets
            // a locked tile initialised from the same data, so its imageId already matches.
            if (i.hint)
            {
                dragAndDrop.hint = i.hint;
                ImageItem imageItem = GetImageItemInPool();
                GameObject lImageItem = imageItem.gameObject;
                
                lImageItem.transform.parent = dragAndDrop.transform;
                lImageItem.transform.localPosition = Vector3.zero;
                lImageItem.transform.localScale = Vector3.one;


                imageItem.Init(i);



            }
        }
    }

    public ItemData GetLevelDataById(int id)
    {
        foreach (var d in levelData.levelDatas)
        {
            // Linear search returning the first entry with this id, or null when none matches.
            if (d.level_Id == id)
            {
                return d;
            }
        }

        return null;
    }


    public bool JudgeResult()
    {
        // A win needs every bottom slot to hold a tile whose imageId equals its ImageId: targets 4
        // and 7 holding 4 and 7 win, while an empty slot or 7 and 4 lose. An empty bottom list
        // wins at once.
        for (int i = 0; i < bottomDragAndDrop.Count; i++)
        {
            if (null == bottomDragAndDrop[i].GetCurImageItem())
            {
                Debug.Log("lose");
                return false;

            }

            if (bottomDragAndDrop[i].GetCurImageItem().imageId != bottomDragAndDrop[i].ImageId)
            {
                Debug.Log("lose");
                return false;
            }
        }

        Debug.Log("win");
        win = true;
        // Progress key from the format string: winning level 7 stores 1 under "level_7".
        PlayerPrefs.SetInt(string.Format(ConstKey.LEVEL_NAME,curLevel), 1);
		 foreach (var t in topDragAndDrop)
        {
            t.Reset();
        }

        Singleton<SoundManager>.Instance.PlayAudio(ConstKey.AUDIO_WIN,false, 1f);

        // The finish screen waits for the first top slot's shrink tween plus 1.2 seconds.
        Invoke("ShowFinishUI",topDragAndDrop[0].tweenScale.duration+1.2f);
        
        // Interstitial after levels 5, 10, 15 and so on.
        if (curLevel>1 && curLevel%5 == 0)
        {
            Singleton<GadSDK>.Instance.ShowInterstitialAD();
        }
        return true;
    }

    void ShowFinishUI()
    {
        finishUI.ShowFinish();
        HideLevel1_2Tip();
    }

	void HideLevel1_2Tip()
	{
		if (curLevel == 1)
        {
            level_1_Tween.Play(PlayDirection.Reverse);
        }else if (curLevel== 2)
        {
            level_2_Tween.Play(PlayDirection.Reverse);
        }
	}

	ImageItem GetImageItemInPool()
    {
        ImageItem imageItem = null;

        // Reuses the earliest pooled tile first; only an empty pool instantiates a new one from
        // insImageItem.
        if (imageItemPool.Count > 0)
        {
            imageItem = imageItemPool[0];
            imageItemPool.RemoveAt(0);
            Debug.Log("get item in pool -------------------------- ");
        }
        else
        {
            Debug.Log("create new item -------------------------- ");
            GameObject lImageItem = Instantiate(insImageItem, Vector3.zero, Quaternion.identity);
            imageItem = lImageItem.GetComponent<ImageItem>();
        }

        return imageItem;
    }

    void CollectGarbage()
    {
        Debug.Log("CollectGarbage");
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}
