/*
 * Makes each UI slot a drag-and-drop cell whose first ImageItem child is the tile it holds.
 * Pressing a slot records it as curDrag on the shared DragAndDropCtrl, entering another slot
 * during that press makes it curDrop, and dragging moves the tile with the pointer. Ending a drag,
 * or releasing with no drop target, runs SetPosOnEnd, which swaps tiles with curDrop or snaps the
 * tile back, then asks GamePlayManager to judge the board. Hint slots, and in most handlers a won
 * game, ignore input; Reset shrinks the slot and later pools its tile.
 */
using System;
using uTools;
using UnityEngine;
using UnityEngine.EventSystems;

public class DragAndDrop : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler,
    IPointerExitHandler, IPointerEnterHandler, IPointerUpHandler
{
    public DragAndDropCtrl dragDropCtrl;
    private RectTransform rectTransform;
    private RectTransform draggingPlane;


    public uTweenScale tweenScale;

    /// <summary>
    /// Captured in Start; MoveRight60 offsets from it and Reset2 restores it, so repeated shifts
    /// never accumulate.
    /// </summary>
    private Vector3 startPos;

    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        tweenScale = GetComponent<uTweenScale>();
        startPos = rectTransform.localPosition;
    }

    /// <summary>
    /// Clears the hint lock and shrinks the slot, and only after the tween's duration moves the
    /// tile out, so the child tile shrinks with it first. Reset2 is invoked by name, so renaming it
    /// silently drops this step.
    /// </summary>
    public void Reset()
    {
        hint = false;
        tweenScale.Play(PlayDirection.Reverse);
        Invoke("Reset2", tweenScale.duration);
        
    }

    public void Reset2()
    {
        // The tile is unparented, parked at world position (-800, -800, -800) and added to
        // imageItemPool, where GetImageItemInPool takes it for reuse.
        rectTransform.localPosition = startPos;
        if (null != GetCurImageItem())
        {
            ImageItem imageItem = GetCurImageItem();
            gamePlayManager.imageItemPool.Add(imageItem);
            imageItem.gameObject.transform.parent = null;
            imageItem.gameObject.transform.position = Vector3.one * -800;
            Debug.Log("add item to pool  pool count :  " + gamePlayManager.imageItemPool.Count);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            Reset();
        }
    }

    public void MoveRight60()
    {
        Debug.Log("move  --- start : " + startPos);
        rectTransform.localPosition = startPos + new Vector3(60, 0, 0);
    }


    public void OnPointerDown(PointerEventData eventData)
    {
        if (hint)
        {
            return;
        }

        if (gamePlayManager.win)
        {
            return;
        }

        SetDraggedPosition(eventData);

        dragDropCtrl.curDrag = this;
        dragDropCtrl.curDrop = null;
        Singleton<SoundManager>.Instance.PlayAudio(ConstKey.AUDIO_MOVE_UP, false, 1f);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (hint)
        {
            return;
        }

 
        // With no drop target the tile snaps back and the board is judged, even when no drag
        // began, as after a plain click.
        if (dragDropCtrl.curDrop == null)
        {
            SetPosOnEnd();
        }

        
    }

    public void OnPointerEnter(PointerEventData data)
    {
        if (hint)
        {
            return;
        }

        if (gamePlayManager.win)
        {
            return;
        }

        Debug.Log("on pointer enter ");
        // A slot only becomes the drop target while another press is active; curDrag is set in
        // OnPointerDown and cleared in SetPosOnEnd.
        if (dragDropCtrl.curDrag != null)
        {
            dragDropCtrl.curDrop = this;
        }

       
    }

    public void OnPointerExit(PointerEventData data)
    {
    }


    public void OnBeginDrag(PointerEventData eventData)
    {
        if (hint)
        {
            return;
        }

        var canvas = FindInParents<Canvas>(gameObject);
        if (canvas == null)
            return;

        SetDraggedPosition(eventData);

        // Drawing last among siblings keeps the dragged slot and its tile above the other slots.
        transform.SetAsLastSibling();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (hint)
        {
            return;
        }

        SetDraggedPosition(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (gamePlayManager.win)
        {
            return;
        }

        if (hint)
        {
            return;
        }
        Debug.Log("-------on end drag");

        
        Singleton<SoundManager>.Instance.PlayAudio(ConstKey.AUDIO_MOVE_DOWN, false, 1f);

        SetPosOnEnd();
       
    }

    private void SetDraggedPosition(PointerEventData eventData)
    {
        if (gamePlayManager.win)
        {
            return;
        }
        // The projection plane follows whatever RectTransform the pointer is over; when there is
        // none, the previous plane is kept.
        if (eventData.pointerEnter != null && eventData.pointerEnter.transform as RectTransform != null)
            draggingPlane = eventData.pointerEnter.transform as RectTransform;

        Vector3 globalMousePos;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(draggingPlane, eventData.position,
                eventData.pressEventCamera, out globalMousePos))
        {
            if (GetCurImageItem() != null)
            {
                GetCurImageItem().rectTransform.position = globalMousePos + new Vector3(0, 10, 0);
                GetCurImageItem().rectTransform.rotation = draggingPlane.rotation;
            }
        }
    }

    public ImageItem GetCurImageItem()
    {
        return GetComponentInChildren<ImageItem>();
    }

    void SetPosOnEnd()
    {
        if (null != dragDropCtrl.curDrop)
        {
            // This slot's tile is taken before the target's tile is moved here, so that tile is
            // not sent back when this slot was empty.
            ImageItem dragItem = GetCurImageItem();
            if (null != dragDropCtrl.curDrop.GetCurImageItem())
            {
                ImageItem dropItem = dragDropCtrl.curDrop.GetCurImageItem();
                dropItem.rectTransform.parent = rectTransform;
                dropItem.rectTransform.localPosition = Vector3.zero;
            }

            if (null != dragItem)
            {
                dragItem.rectTransform.parent = dragDropCtrl.curDrop.rectTransform;
                dragItem.rectTransform.localPosition = Vector3.zero;
            }
        }
        else
        {
            if (null != GetCurImageItem())
            {
                // Only the position is reset: the tile stayed this slot's child and was moved in
                // world space while dragging.
                GetCurImageItem().rectTransform.position = rectTransform.position;
            }
        }

        // curDrag is cleared before judging so the next press starts fresh; the board is judged
        // after every release, snap-backs included.
        dragDropCtrl.curDrag = null;
        gamePlayManager.JudgeResult();
    }

    /// <summary>
    /// Finds a component in the given GameObject or any of its ancestors.
    /// </summary>   
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        var comp = go.GetComponent<T>();

        if (comp != null)
            return comp;

        Transform t = go.transform.parent;
        while (t != null && comp == null)
        {
            comp = t.gameObject.GetComponent<T>();
            t = t.parent;
        }

        return comp;
    }

    /// <summary>
    /// Tile imageId this slot expects; JudgeResult compares it with the held tile's imageId for
    /// bottom slots.
    /// </summary>
    public int ImageId;
    /// <summary>
    /// Set for pre-filled bottom slots; blocks the pointer and drag handlers until Reset clears it.
    /// </summary>
    public bool hint;
    public GamePlayManager gamePlayManager;
}
