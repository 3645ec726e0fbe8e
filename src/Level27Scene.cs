/*
 * Runs a level where a draggable image that tracks another object must be dropped onto two spots.
 * DragItem27 follows imagePos while idle and becomes opaque when picked up. On release it tries
 * the emperor box and then the queen box: a hit snaps it to that box's final position and locks
 * it, while a miss sends it back and makes it transparent. Two instances linked through another
 * share which spots are filled. Level27Scene watches buddha's two flags and starts a delayed win
 * once both are true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class DragItem27 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Both target centres and the box size come from the inspector and are compared with this
    /// object's local position.
    /// </summary>
    public float targetEmperorPositionX;
    public float targetEmperorPositionY;
    public float targetQueenPositionX;
    public float targetQueenPositionY;

    public float targetWidth;
    public float targetHeight;

    public Vector3 initialPosition;
    public bool isEmperorDraged;
    public bool isQueenDraged;
    public bool stopDrag;
    public Transform imagePos;
    private bool isDraging;

    public Vector3 queenFinalPos;
    public Vector3 emperorFinalPos;

    /// <summary>
    /// This is the partner item, and it must be assigned before a successful drop. Each hit writes
    /// the same flag into it, so a spot filled by one item can't be filled by the other.
    /// </summary>
    public DragItem27 another;

    void Awake()
    {
    }

    void Update()
    {
        // While not held and not locked, the item sits on imagePos every frame. Once stopDrag is
        // set, it keeps its snapped position.
        if (!isDraging && !stopDrag)
            transform.position = imagePos.position;
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!stopDrag)
        {
            isDraging = true;
            // The start position is saved here because Update keeps moving the item until the drag
            // begins.
            initialPosition = transform.localPosition;
            Color color = GetComponent<Image>().color;
            color.a = 1;
            GetComponent<Image>().color = color;
        }
    }
    public void OnDrag(PointerEventData eventData)
    {
        if (!stopDrag)
            transform.position = Input.mousePosition;
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        isDraging = false;
        // The !isEmperorDraged test skips a spot that this item or its partner has already filled.
        if (!stopDrag && !isEmperorDraged)
        {
            if (transform.localPosition.x < targetEmperorPositionX + targetWidth / 2)
            {
                if (transform.localPosition.x > targetEmperorPositionX - targetWidth / 2)
                {
                    if (transform.localPosition.y < targetEmperorPositionY + targetHeight / 2)
                    {
                        if (transform.localPosition.y > targetEmperorPositionY - targetHeight / 2)
                        {
                            transform.localPosition = emperorFinalPos;
                            isEmperorDraged = true;
                            another.isEmperorDraged = true;
                            stopDrag = true;
                        }
                    }
                }
            }
        }
        // A hit sets stopDrag, so one drop fills at most one spot. For example, item A dropped on
        // the emperor spot sets the emperor flag on A and B. B can then only take the queen spot,
        // which sets the queen flag on both, so buddha ends with both flags true whichever item it
        // is.
        if (!stopDrag && !isQueenDraged)
        {
            if (transform.localPosition.x < targetQueenPositionX + targetWidth / 2)
            {
                if (transform.localPosition.x > targetQueenPositionX - targetWidth / 2)
                {
                    if (transform.localPosition.y < targetQueenPositionY + targetHeight / 2)
                    {
                        if (transform.localPosition.y > targetQueenPositionY - targetHeight / 2)
                        {
                            transform.localPosition = queenFinalPos;
                            isQueenDraged = true;
                            another.isQueenDraged = true;
                            stopDrag = true;
                        }
                    }
                }
            }
        }
        // Only a complete miss restores the position and hides the image.
        if (!stopDrag)
        {
            transform.localPosition = initialPosition;
            Color color = GetComponent<Image>().color;
            color.a = 0;
            GetComponent<Image>().color = color;
        }
    }
}
public class Level27Scene : MonoBehaviour
{
    private bool isPause;
    private bool isOver;
    public DragItem27 buddha;
    void Start()
    {
    }
    void Update()
    {
        isPause = GameController.GC.isPause;
        if (isOver || isPause)
            return;
        // Both flags can be set by buddha's own drops or by its partner's, through another.
        if (buddha.isEmperorDraged && buddha.isQueenDraged)
        {
            isOver = true;
            StartCoroutine("Win");
        }
    }
    IEnumerator Win()
    {
        while (true)
        {
            if (isPause)
                yield return null;
            else
            {
                yield return new WaitForSeconds(2f);
                GameController.GC.ShowWinScene("你信佛教，而我信基督。看来只能分手了！");
                yield break;
            }
        }
    }
}
