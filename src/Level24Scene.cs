/*
 * Runs a level where two text labels must be dragged onto two moving figures before those figures
 * walk off. DragItem24 handles one label: it remembers where a drag began, follows the mouse, and
 * on release picks its target by the label's object name, snapping onto it or returning home.
 * Level24Scene polls both labels each frame, swaps each placed label for its large version, and
 * once both are placed starts the win and stops the walk. Start24Game moves both figures right
 * until the emperor passes x = 200, which ends in a loss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragItem24 : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// The target centre is read fresh on each drop because the figures keep moving.
    /// </summary>
    private float targetPositionX;
    private float targetPositionY;

    /// <summary>
    /// These give the full size of the accept box centred on the target, in local units.
    /// </summary>
    public float targetWidth;
    public float targetHeight;

    public Vector3 initialPosition;
    public bool isDraged;
    public bool stopDrag;

    void Awake()
    {

    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // The start position is recorded so that a miss can restore it.
        if (!stopDrag)
            initialPosition = transform.localPosition;
    }
    public void OnDrag(PointerEventData eventData)
    {
        // Places the label at the mouse pixel position in world space; the drop test below reads
        // the resulting local position.
        if (!stopDrag)
            transform.position = Input.mousePosition;
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        if (!stopDrag)
        {
            if (gameObject.name == "BrotherText")
            {
                // The figure is looked up by name at drop time, so its current position is used.
                // The box test compares local positions directly, so the label and the figure are
                // expected to share a parent space.
                targetPositionX = GameObject.Find("EmperorImage").GetComponent<Transform>().localPosition.x;
                targetPositionY = GameObject.Find("EmperorImage").GetComponent<Transform>().localPosition.y;
                // The bounds are strict. With a target at (100, 50), width 80 and height 60, x
                // must lie in (60, 140) and y in (20, 80), and a drop exactly on an edge goes back
                // to initialPosition.
                if (transform.localPosition.x < targetPositionX + targetWidth / 2)
                {
                    if (transform.localPosition.x > targetPositionX - targetWidth / 2)
                    {
                        if (transform.localPosition.y < targetPositionY + targetHeight / 2)
                        {
                            if (transform.localPosition.y > targetPositionY - targetHeight / 2)
                            {
                                transform.localPosition = new Vector3(targetPositionX, targetPositionY, 0f);
                                isDraged = true;
                                // Once stopDrag is set, every later drag callback does nothing, so
                                // a placed label stays where it was snapped.
                                stopDrag = true;
                            }
                            else
                                transform.localPosition = initialPosition;
                        }
                        else
                            transform.localPosition = initialPosition;
                    }
                    else
                        transform.localPosition = initialPosition;
                }
                else
                    transform.localPosition = initialPosition;
            }
            else if (gameObject.name == "SisterText")
            {
                targetPositionX = GameObject.Find("QueenImage").GetComponent<Transform>().localPosition.x;
                targetPositionY = GameObject.Find("QueenImage").GetComponent<Transform>().localPosition.y;
                if (transform.localPosition.x < targetPositionX + targetWidth / 2)
                {
                    if (transform.localPosition.x > targetPositionX - targetWidth / 2)
                    {
                        if (transform.localPosition.y < targetPositionY + targetHeight / 2)
                        {
                            if (transform.localPosition.y > targetPositionY - targetHeight / 2)
                            {
                                transform.localPosition = new Vector3(targetPositionX, targetPositionY, 0f);
                                isDraged = true;
                                stopDrag = true;
                            }
                            else
                                transform.localPosition = initialPosition;
                        }
                        else
                            transform.localPosition = initialPosition;
                    }
                    else
                        transform.localPosition = initialPosition;
                }
                else
                    transform.localPosition = initialPosition;
            }
            else
            {
                // Any other object name never matches a target and always returns home.
                transform.localPosition = initialPosition;
            }
        }
    }
}
public class Level24Scene : MonoBehaviour
{
    private bool isOver;
    public bool isPause;

    private bool isBrotherDraged;
    private bool isSisterDraged;

    public GameObject bigBrotherText;
    public GameObject bigSisterText;
    public GameObject brotherText;
    public GameObject sisterText;

    public Transform emperorTF;
    public Transform queenTF;

    // Use this for initialization
    void Start()
    {
        StartCoroutine("Start24Game");
    }

    // Update is called once per frame
    void Update()
    {
        isPause = GameController.GC.isPause;
        if (isOver || isPause)
            return;
        // The two labels' isDraged flags are the only input here. Once set they stay set, so the
        // swaps below repeat each frame until isOver.
        isBrotherDraged = brotherText.GetComponent<DragItem24>().isDraged;
        isSisterDraged = sisterText.GetComponent<DragItem24>().isDraged;
        
        if (isBrotherDraged)
        {
            brotherText.SetActive(false);
            bigBrotherText.SetActive(true);
        }
        if (isSisterDraged)
        {
            sisterText.SetActive(false);
            bigSisterText.SetActive(true);
        }

        if (isBrotherDraged && isSisterDraged)
        {
            StartCoroutine("Win");
            // Stopping the walk keeps a late loss from overriding the win during Win's two-second
            // wait.
            StopCoroutine("Start24Game");
            isOver = true;
        }
    }

    /// <summary>
    /// The walk waits while the game is paused. Moving 0.2 units per frame means the time to lose
    /// depends on the frame rate.
    /// </summary>
    IEnumerator Start24Game()
    {
        while (true)
        {
            if (isPause)
                yield return null;
            else
            {
                // At 0.2 units per unpaused frame, starting from x = 0 the emperor needs about
                // 1000 frames to pass 200; the queen moves in step.
                while (emperorTF.localPosition.x <= 200f)
                {
                    if (isPause)
                    {
                        yield return null;
                        // continue re-checks the walk condition after a paused frame without
                        // moving either figure.
                        continue;
                    }
                    Vector3 emperorPos = emperorTF.localPosition;
                    Vector3 queenPos = queenTF.localPosition;
                    emperorPos.x += 0.2f;
                    queenPos.x += 0.2f;
                    emperorTF.localPosition = emperorPos;
                    queenTF.localPosition = queenPos;
                    yield return null;
                }
                GameController.GC.ShowLoseScene("皇上和半月慢悠悠的逛起了商场。");
                yield break;
            }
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
                GameController.GC.ShowWinScene("皇上，我们不能再在一起了皇上！");
                yield break;
            }
        }
    }

}
