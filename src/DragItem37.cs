/*
 * Makes a UI element follow the pointer and, on release, tests its local position against two
 * rectangles of size targetWidth by targetHeight, centred on the two target points. A first-target
 * drop shows blood and locks this item and its partner, unless isBlood is already set. A
 * second-target drop only raises isPiss and leaves dragging enabled. Every unlocked release
 * returns the item to its start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 拖拽物体控制器（拖拽物体放在target区域内触发对应效果）
/// </summary>
public class DragItem37 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public float targetPositionX1;
    public float targetPositionY1;
    public float targetPositionX2;
    public float targetPositionY2;
    public float targetWidth;
    public float targetHeight;
    public Vector3 initialPosition;//初始位置
    public bool stopDrag;
    /// <summary>
    /// Partner locked along with this item by a first-target hit; must be assigned before that
    /// happens.
    /// </summary>
    public DragItem37 another;
    public GameObject blood;
    public bool isBuying;
    /// <summary>
    /// Raised by a second-target drop and never cleared in this class.
    /// </summary>
    public bool isPiss;
    public bool isBlood;

    void Awake()
    {
    }

    /// <summary>
    /// 开始拖拽
    /// </summary>
    /// <param name="eventData"></param>
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (stopDrag == false)
        {
            initialPosition = this.transform.localPosition;
        }
    }

    /// <summary>
    /// 开始拖拽过程中
    /// </summary>
    /// <param name="eventData"></param>
    public void OnDrag(PointerEventData eventData)
    {
        if (stopDrag == false)
        {
            this.transform.position = Input.mousePosition;
        }
    }

    /// <summary>
    /// 拖拽结束
    /// </summary>
    /// <param name="eventData"></param>
    public void OnEndDrag(PointerEventData eventData)
    {
        if (stopDrag == false)
        {
            bool isInFirstTarget = false;
            if (this.transform.localPosition.x < targetPositionX1 + targetWidth / 2)
            {
                if (this.transform.localPosition.x > targetPositionX1 - targetWidth / 2)
                {
                    if (this.transform.localPosition.y < targetPositionY1 + targetHeight / 2)
                    {
                        if (this.transform.localPosition.y > targetPositionY1 - targetHeight / 2)
                        {
                            // With isBlood set, a first-target drop still counts as a hit but
                            // changes nothing, and it also blocks the second-target test.
                            if (!isBlood)
                            {
                                blood.SetActive(true);
                                stopDrag = true;
                                another.stopDrag = true;
                                isBuying = true;
                            }
                            isInFirstTarget = true;
                        }
                    }
                }
            }

            // Only reached when the first rectangle missed, so one drop never triggers both
            // effects.
            if (!isInFirstTarget && this.transform.localPosition.x < targetPositionX2 + targetWidth / 2)
            {
                if (this.transform.localPosition.x > targetPositionX2 - targetWidth / 2)
                {
                    if (this.transform.localPosition.y < targetPositionY2 + targetHeight / 2)
                    {
                        if (this.transform.localPosition.y > targetPositionY2 - targetHeight / 2)
                        {
                            isPiss = true;
                        }
                    }
                }
            }

            // Applies hit or miss, so the item always returns to the position captured at drag
            // start.
            this.transform.localPosition = initialPosition;
        }
    }
}
