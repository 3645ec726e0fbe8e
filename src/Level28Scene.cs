/*
 * Runs a level where two tools are dragged over five nail spots, and each nail's picture steps
 * through four states. DragItem28 is one tool. On release it tests all five fixed 60×60 boxes and
 * marks each box it hits, both for itself and, through another, for its partner. It then swaps the
 * nail's picture depending on which tool arrived first, and the tool always returns to its start.
 * A tool that has covered all five nails locks itself. Level28Scene shows the five starting
 * pictures in Awake and starts a delayed win once the clipper's isAnotherDraged flags are all set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class DragItem28 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Vector3 initialPosition;
    public bool stopDrag;
    private bool isDraging;
    public DragItem28 another;
    /// <summary>
    /// isDraged1 to isDraged5 record the nails this tool has already touched. A set flag skips that
    /// box on later drops, so each tool acts on each nail once.
    /// </summary>
    public bool isDraged1;
    public bool isDraged2;
    public bool isDraged3;
    public bool isDraged4;
    public bool isDraged5;

    /// <summary>
    /// isAnotherDraged1 to isAnotherDraged5 are written only through a partner's another reference,
    /// and mark the nails the partner has touched.
    /// </summary>
    public bool isAnotherDraged1;
    public bool isAnotherDraged2;
    public bool isAnotherDraged3;
    public bool isAnotherDraged4;
    public bool isAnotherDraged5;

    /// <summary>
    /// There are four picture objects per nail, and each step below hides the current picture and
    /// shows the next one.
    /// </summary>
    public GameObject whiteNoNail1;
    public GameObject whiteNoNail2;
    public GameObject whiteNoNail3;
    public GameObject whiteNoNail4;
    public GameObject whiteNoNail5;

    public GameObject whiteHaveNail1;
    public GameObject whiteHaveNail2;
    public GameObject whiteHaveNail3;
    public GameObject whiteHaveNail4;
    public GameObject whiteHaveNail5;

    public GameObject redNoNail1;
    public GameObject redNoNail2;
    public GameObject redNoNail3;
    public GameObject redNoNail4;
    public GameObject redNoNail5;

    public GameObject redHaveNail1;
    public GameObject redHaveNail2;
    public GameObject redHaveNail3;
    public GameObject redHaveNail4;
    public GameObject redHaveNail5;

    /// <summary>
    /// These are box centres in the tool's local space. With 60×60 boxes, boxes 3 and 4 overlap
    /// (their centres are 55.8 apart in x and 30.9 in y), so a drop at (70, -180) falls in both and
    /// marks both nails.
    /// </summary>
    private float targetPositionX1 = -62.3f;
    private float targetPositionY1 = -302.8f;
    private float targetPositionX2 = -33.3f;
    private float targetPositionY2 = -173.5f;
    private float targetPositionX3 = 40.6f;
    private float targetPositionY3 = -163.7f;
    private float targetPositionX4 = 96.4f;
    private float targetPositionY4 = -194.6f;
    private float targetPositionX5 = 126f;
    private float targetPositionY5 = -257.3f;

    private float targetWidth = 60f;
    private float targetHeight = 60f;

    void Awake()
    {
        // This is the home position for the return after every drop and after locking.
        initialPosition = transform.localPosition;
    }

    void Update()
    {
        // Once this tool has touched all five nails it locks and goes home; the partner's progress
        // plays no part in this.
        if (isDraged1 && isDraged2 && isDraged3 && isDraged4 && isDraged5)
        {
            stopDrag = true;
            transform.localPosition = initialPosition;
        }
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!stopDrag)
        {
            isDraging = true;

        }
    }
    public void OnDrag(PointerEventData eventData)
    {
        // Follows the mouse pixel position in world space; the box tests below read the resulting
        // local position.
        if (!stopDrag)
            transform.position = Input.mousePosition;
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        isDraging = false;
        // The five blocks below repeat the same test, each with its own box. stopDrag doesn't
        // change between them, so one drop can mark several nails.
        if (!stopDrag && !isDraged1)
        {
            if (transform.localPosition.x < targetPositionX1 + targetWidth / 2)
            {
                if (transform.localPosition.x > targetPositionX1 - targetWidth / 2)
                {
                    if (transform.localPosition.y < targetPositionY1 + targetHeight / 2)
                    {
                        if (transform.localPosition.y > targetPositionY1 - targetHeight / 2)
                        {
                            Debug.Log("1");
                            isDraged1 = true;
                            another.isAnotherDraged1 = true;
                            // This branch handles the second tool on this nail. The clipper turns
                            // redHaveNail into redNoNail, and the other tool turns whiteNoNail
                            // into redNoNail, so either order ends on redNoNail.
                            if (isAnotherDraged1)
                            {
                                // Which path runs depends only on the object name being
                                // NailClipperImage; any other name takes the other tool's path.
                                if (gameObject.name == "NailClipperImage")
                                {
                                    redHaveNail1.SetActive(false);
                                    redNoNail1.SetActive(true);
                                }
                                else
                                {
                                    whiteNoNail1.SetActive(false);
                                    redNoNail1.SetActive(true);
                                }
                            }
                            else
                            {
                                // This branch handles the first tool on this nail. With the
                                // clipper first, whiteHaveNail becomes whiteNoNail, and the other
                                // tool then takes it to redNoNail. With the other tool first,
                                // whiteHaveNail becomes redHaveNail, and the clipper then takes it
                                // to redNoNail.
                                if (gameObject.name == "NailClipperImage")
                                {
                                    whiteHaveNail1.SetActive(false);
                                    whiteNoNail1.SetActive(true);
                                }
                                else
                                {
                                    whiteHaveNail1.SetActive(false);
                                    redHaveNail1.SetActive(true);
                                }
                            }
                        }
                    }
                }
            }
        }
        if (!stopDrag && !isDraged2)
        {
            if (transform.localPosition.x < targetPositionX2 + targetWidth / 2)
            {
                if (transform.localPosition.x > targetPositionX2 - targetWidth / 2)
                {
                    if (transform.localPosition.y < targetPositionY2 + targetHeight / 2)
                    {
                        if (transform.localPosition.y > targetPositionY2 - targetHeight / 2)
                        {
                            isDraged2 = true;
                            another.isAnotherDraged2 = true;
                            if (isAnotherDraged2)
                            {
                                if (gameObject.name == "NailClipperImage")
                                {
                                    redHaveNail2.SetActive(false);
                                    redNoNail2.SetActive(true);
                                }
                                else
                                {
                                    whiteNoNail2.SetActive(false);
                                    redNoNail2.SetActive(true);
                                }
                            }
                            else
                            {
                                if (gameObject.name == "NailClipperImage")
                                {
                                    whiteHaveNail2.SetActive(false);
                                    whiteNoNail2.SetActive(true);
                                }
                                else
                                {
                                    whiteHaveNail2.SetActive(false);
                                    redHaveNail2.SetActive(true);
                                }
                            }
                        }
                    }
                }
            }
        }
        if (!stopDrag && !isDraged3)
        {
            if (transform.localPosition.x < targetPositionX3 + targetWidth / 2)
            {
                if (transform.localPosition.x > targetPositionX3 - targetWidth / 2)
                {
                    if (transform.localPosition.y < targetPositionY3 + targetHeight / 2)
                    {
                        if (transform.localPosition.y > targetPositionY3 - targetHeight / 2)
                        {
                            isDraged3 = true;
                            another.isAnotherDraged3 = true;
                            if (isAnotherDraged3)
                            {
                                if (gameObject.name == "NailClipperImage")
                                {
                                    redHaveNail3.SetActive(false);
                                    redNoNail3.SetActive(true);
                                }
                                else
                                {
                                    whiteNoNail3.SetActive(false);
                                    redNoNail3.SetActive(true);
                                }
                            }
                            else
                            {
                                if (gameObject.name == "NailClipperImage")
                                {
                                    whiteHaveNail3.SetActive(false);
                                    whiteNoNail3.SetActive(true);
                                }
                                else
                                {
                                    whiteHaveNail3.SetActive(false);
                                    redHaveNail3.SetActive(true);
                                }
                            }
                        }
                    }
                }
            }
        }
        if (!stopDrag && !isDraged4)
        {
            if (transform.localPosition.x < targetPositionX4 + targetWidth / 2)
            {
                if (transform.localPosition.x > targetPositionX4 - targetWidth / 2)
                {
                    if (transform.localPosition.y < targetPositionY4 + targetHeight / 2)
                    {
                        if (transform.localPosition.y > targetPositionY4 - targetHeight / 2)
                        {
                            isDraged4 = true;
                            another.isAnotherDraged4 = true;
                            if (isAnotherDraged4)
                            {
                                if (gameObject.name == "NailClipperImage")
                                {
                                    redHaveNail4.SetActive(false);
                                    redNoNail4.SetActive(true);
                                }
                                else
                                {
                                    whiteNoNail4.SetActive(false);
                                    redNoNail4.SetActive(true);
                                }
                            }
                            else
                            {
                                if (gameObject.name == "NailClipperImage")
                                {
                                    whiteHaveNail4.SetActive(false);
                                    whiteNoNail4.SetActive(true);
                                }
                                else
                                {
                                    whiteHaveNail4.SetActive(false);
                                    redHaveNail4.SetActive(true);
                                }
                            }
                        }
                    }
                }
            }
        }
        if (!stopDrag && !isDraged5)
        {
            if (transform.localPosition.x < targetPositionX5 + targetWidth / 2)
            {
                if (transform.localPosition.x > targetPositionX5 - targetWidth / 2)
                {
                    if (transform.localPosition.y < targetPositionY5 + targetHeight / 2)
                    {
                        if (transform.localPosition.y > targetPositionY5 - targetHeight / 2)
                        {
                            isDraged5 = true;
                            another.isAnotherDraged5 = true;
                            if (isAnotherDraged5)
                            {
                                if (gameObject.name == "NailClipperImage")
                                {
                                    redHaveNail5.SetActive(false);
                                    redNoNail5.SetActive(true);
                                }
                                else
                                {
                                    whiteNoNail5.SetActive(false);
                                    redNoNail5.SetActive(true);
                                }
                            }
                            else
                            {
                                if (gameObject.name == "NailClipperImage")
                                {
                                    whiteHaveNail5.SetActive(false);
                                    whiteNoNail5.SetActive(true);
                                }
                                else
                                {
                                    whiteHaveNail5.SetActive(false);
                                    redHaveNail5.SetActive(true);
                                }
                            }
                        }
                    }
                }
            }
        }
        // The tool returns to initialPosition after every drop, hit or miss.
        transform.localPosition = initialPosition;
    }
}
public class Level28Scene : MonoBehaviour
{
    public DragItem28 nailClipper;
    private bool isPause;
    private bool isOver;
    void Awake()
    {
        // The starting pictures are shown only through the clipper's references. The partner's
        // picture fields must refer to these same objects for its steps to hide what is shown
        // here.
        nailClipper.whiteHaveNail1.SetActive(true);
        nailClipper.whiteHaveNail2.SetActive(true);
        nailClipper.whiteHaveNail3.SetActive(true);
        nailClipper.whiteHaveNail4.SetActive(true);
        nailClipper.whiteHaveNail5.SetActive(true);
    }
    void Start()
    {
    }
    void Update()
    {
        isPause = GameController.GC.isPause;
        if (isOver || isPause)
            return;
        // These flags are set only by the tool whose another is nailClipper. The win therefore
        // waits for that tool to cover all five nails, whatever the clipper itself has done.
        if (nailClipper.isAnotherDraged1 && nailClipper.isAnotherDraged2 &&
            nailClipper.isAnotherDraged3 && nailClipper.isAnotherDraged4 && nailClipper.isAnotherDraged5)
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
                // isPause is checked only before this two-second wait.
                yield return new WaitForSeconds(2f);
                GameController.GC.ShowWinScene("你指甲盖上的月牙太少，可能活不长，我们分手吧！");
                yield break;
            }
        }
    }
}
