using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 拖拽物体控制器（拖拽物体放在target区域内停在target上）
/// </summary>
public class DragItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public float targetPositionX;
    public float targetPositionY;
    public float targetWidth;
    public float targetHeight;
    public Vector3 initialPosition;//初始位置
    public bool isDraged;
    // Set by the levels, never here: a level may let the same item be dragged again.
    public bool stopDrag;

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (stopDrag == false)
        {
            initialPosition = this.transform.localPosition;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (stopDrag == false)
        {
            this.transform.position = Input.mousePosition;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (stopDrag == false)
        {
            // A drop strictly inside the target box, in local units, snaps to the target.
            if (Mathf.Abs(this.transform.localPosition.x - targetPositionX) < targetWidth / 2
                && Mathf.Abs(this.transform.localPosition.y - targetPositionY) < targetHeight / 2)
            {
                this.transform.localPosition = new Vector3(targetPositionX, targetPositionY, 0);
                isDraged = true;
            }
            else
            {
                this.transform.localPosition = initialPosition;
            }
        }
    }
}
