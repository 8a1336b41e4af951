using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shared drag state for all slots: the slot that started the gesture and the slot last entered.
/// </summary>
public class DragAndDropCtrl : MonoBehaviour
{
    public DragAndDrop curDrag;

    public DragAndDrop curDrop;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
