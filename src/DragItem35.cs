/*
 * Lets a UI element be dragged by the pointer and, on release, tests its local position against
 * two rectangles of size targetWidth by targetHeight, centred on the two target points. A drop in
 * the first rectangle opens clothShop and a drop in the second opens capShop. Either hit locks
 * this item and its partner another through stopDrag and raises isBuying. Hit or miss, the item
 * snaps back to where the drag began.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 拖拽物体控制器（拖拽物体放在target区域内打开对应商店）
/// </summary>
public class DragItem35 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Centre of the first target in the parent's local space; targetWidth and targetHeight size
    /// both targets alike.
    /// </summary>
    public float targetPositionX1;
    public float targetPositionY1;
    public float targetPositionX2;
    public float targetPositionY2;
    public float targetWidth;
    public float targetHeight;
    public Vector3 initialPosition;//初始位置
    public bool stopDrag;
    /// <summary>
    /// Partner item locked together with this one when a shop opens, so neither can be dragged
    /// during a purchase; must be assigned before any drop lands in a target.
    /// </summary>
    public DragItem35 another;
    public bool isClothShopDraged;
    public bool isCapShopDraged;
    public GameObject clothShop, capShop;
    public bool isBuying;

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
            // Recorded only while unlocked, so a locked item keeps its previous start position.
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
            bool isInClothShopTarget = false;
            // Bounds are strict and use half the size: with targetPositionX1 = 100 and targetWidth
            // = 80, x must lie between 60 and 140, edges excluded.
            if (this.transform.localPosition.x < targetPositionX1 + targetWidth / 2)
            {
                if (this.transform.localPosition.x > targetPositionX1 - targetWidth / 2)
                {
                    if (this.transform.localPosition.y < targetPositionY1 + targetHeight / 2)
                    {
                        if (this.transform.localPosition.y > targetPositionY1 - targetHeight / 2)
                        {
                            isClothShopDraged = true;
                            clothShop.SetActive(true);
                            stopDrag = true;
                            another.stopDrag = true;
                            isBuying = true;
                            isInClothShopTarget = true;
                        }
                    }
                }
            }

            // Skipped after a first-target hit, so overlapping targets cannot open both shops from
            // one drop.
            if (!isInClothShopTarget && this.transform.localPosition.x < targetPositionX2 + targetWidth / 2)
            {
                if (this.transform.localPosition.x > targetPositionX2 - targetWidth / 2)
                {
                    if (this.transform.localPosition.y < targetPositionY2 + targetHeight / 2)
                    {
                        if (this.transform.localPosition.y > targetPositionY2 - targetHeight / 2)
                        {
                            isCapShopDraged = true;
                            capShop.SetActive(true);
                            stopDrag = true;
                            another.stopDrag = true;
                            isBuying = true;
                        }
                    }
                }
            }
            // Runs on every unlocked release, whether or not a shop opened.
            this.transform.localPosition = initialPosition;
        }
    }
}
