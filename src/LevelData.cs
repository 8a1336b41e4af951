/*
 * Level content stored as a ScriptableObject asset: each ItemData has a level_Id, flags that shift
 * its top or bottom slots 60 units right, top tiles with slot name, id, image, scale and tint, and
 * bottom targets with slot name, expected id and an optional pre-placed hint tile.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LevelData : ScriptableObject
{
    public ItemData[] levelDatas;
}


[System.Serializable]
public class ItemData
{
    public string name;
    public int level_Id;
    public string story;

    public bool topMoveRight;
    public bool bottomMoveRight;
    
    public List<ItemTopData> topData = new List<ItemTopData>();
    public List<ItemBottomData> bottomData = new List<ItemBottomData>();
}

[System.Serializable]
public class ItemTopData
{
    public string backName;
    public string imagePath;
    public int imageId;
    public float imageScale = 1;
    public Color color = Color.white;
}

[System.Serializable]
public class ItemBottomData
{
    public string backName;
    public int imageId;
    public bool hint;
    public string hintImagePath;
    public float hintImageScale = 1;
    public Color color = Color.white;
}
