/*
 * A tile that stores the imageId used by the win check and shows either a tinted, scaled
 * background or a sprite loaded from Resources under "Tile/". The two Init overloads read top-row
 * data or bottom hint data, choosing the background when the path is null or empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageItem : MonoBehaviour
{
    [HideInInspector] public RectTransform rectTransform;

    public Image bg;
    public Image image;

    public int imageId;

    // Use this for initialization
    void Start()
    {
        // DragAndDrop moves tiles through this cached field, which stays null until Start has run.
        rectTransform = GetComponent<RectTransform>();
    }

    public void Init(ItemTopData data)
    {
        imageId = data.imageId;

        if (string.IsNullOrEmpty(data.imagePath))
        {
            bg.color = data.color;
            bg.transform.localScale = Vector3.one * data.imageScale;
        }
        else
        {
            image.sprite = GetSpriteByName(data.imagePath);
            image.color = data.color;
            image.transform.localScale = Vector3.one * data.imageScale;
        }
    }

    public void Init(ItemBottomData data)
    {
        imageId = data.imageId;

        if (string.IsNullOrEmpty(data.hintImagePath))
        {
            bg.color = data.color;
            bg.transform.localScale = Vector3.one * data.hintImageScale;
        }
        else
        {
            image.sprite = GetSpriteByName(data.hintImagePath);
            image.color = data.color;
            image.transform.localScale = Vector3.one * data.hintImageScale;
        }
    }

    Sprite GetSpriteByName(string path)
    {
        // A missing path or a non-sprite asset yields null here, leaving the image without a
        // sprite.
        return Resources.Load("Tile/" + path, typeof(Sprite)) as Sprite;
    }
}
