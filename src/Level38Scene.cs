/*
 * Runs a drag-and-tap scene. A coroutine shows phoneRingImage in a repeating cycle of a 5 s wait
 * and a 2 s flash. Meanwhile Update turns mouse input into canvas units so the player can drag the
 * headset and drop it into one of two fixed boxes. A drop in a box shows that character's headset
 * image, hides the dragged one and ends all further dragging; a drop elsewhere snaps it back.
 * ClickPhone swaps the emperor sprite, stops the flashing and starts Win, which slides the emperor
 * down before asking GameController.GC for the win screen.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level 38: a tap on the phone wins, ringing or not; the headset can be dropped on either
/// character.
/// </summary>
public class Level38Scene : MonoBehaviour
{
    public Transform headsetTF;
    private Vector3 headsetPosition;
    private Vector3 headsetInitialPosition;

    public GameObject emperorHeadsetImage;
    public GameObject queenHeadsetImage;

    bool isOver;
    public bool isPause;
    /// <summary>
    /// isHeadsetOver latches after a successful drop, and Update returns early from then on, so the
    /// headset can be placed only once.
    /// </summary>
    bool isHeadsetOver;

    float X;
    float Y;

    bool isPick;

    //关卡开始5秒后手机界面闪烁2秒，如此循环，点击手机则游戏成功
    public GameObject phoneRingImage;
    private bool isClicked;

    //皇上图片转换图层所需的Image组件
    public Image emperorImg;
    public Sprite emperorSprite;
    public Transform emperorTF;
    private Vector3 emperorPosition;

    void Awake()
    {
        isOver = false;
        isPause = false;
        headsetPosition = headsetTF.localPosition;
        headsetInitialPosition = headsetTF.localPosition;
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine("Start38Game");
    }

    // Update is called once per frame
    void Update()
    {
        //控制的暂停
        isPause = GameController.GC.isPause;
        if (isOver || isPause)
        {
            return;
        }
        //耳机成功拖到人物上
        if (isHeadsetOver)
        {
            return;
        }
        //点击时位置方法
        if (Input.GetMouseButtonDown(0))
        {
            headsetPosition = headsetTF.localPosition;
            // Mouse pixels are shifted to the screen centre and scaled so that the screen height
            // spans 960 units. E.g. on 1920x1080, a press at (1440, 540) gives X = 480 * 960/1080
            // ≈ 426.7 and Y = 0.
            X = (Input.mousePosition.x - Screen.width / 2f) * (960f / Screen.height);
            Y = (Input.mousePosition.y - Screen.height / 2f) * (960f / Screen.height);
            // The grab box is 60 units wide and 40 tall, centred on the headset.
            if (X > headsetPosition.x - 30 && X < headsetPosition.x + 30 && Y < headsetPosition.y + 20 && Y > headsetPosition.y - 20)
            {
                isPick = true;
            }
            else
            {
                isPick = false;
            }

        }

        //拖动时的位置方法
        if (Input.GetMouseButton(0) && isPick)
        {
            X = (Input.mousePosition.x - Screen.width / 2f) * (960f / Screen.height);
            Y = (Input.mousePosition.y - Screen.height / 2f) * (960f / Screen.height);
            // headsetPosition follows the pointer, so the release test uses the last dragged spot.
            headsetPosition = new Vector3(X, Y, 0f);
            headsetTF.localPosition = headsetPosition;
        }
        //松开时的位置方法
        if (Input.GetMouseButtonUp(0))
        {
            //判断是否在可拖动物体的图片区域内
            if (headsetPosition.x < -60f && headsetPosition.x > -120f && headsetPosition.y < 63f && headsetPosition.y > -11f)
            {
                // The emperor box spans x from -120 to -60 and y from -11 to 63; the queen box
                // below spans x from 110 to 170 and y from -67 to 7.
                emperorHeadsetImage.SetActive(true);
                isHeadsetOver = true;
                headsetTF.gameObject.SetActive(false);

            }
            else if (headsetPosition.x < 170f && headsetPosition.x > 110f && headsetPosition.y < 7f && headsetPosition.y > -67f)
            {
                queenHeadsetImage.SetActive(true);
                isHeadsetOver = true;
                headsetTF.gameObject.SetActive(false);
            }
            else //不能放置时物体移动至初始位置
            {
                // A release that never grabbed anything also lands here, because headsetPosition
                // then holds the headset's own position from the press.
                headsetTF.localPosition = headsetInitialPosition;
            }
        }
    }
    #region 游戏失败或成功时全屏文字协程
    IEnumerator Win()
    {
        while (true)
        {
            if (isPause)
            {
                yield return null;
            }
            else
            {
                emperorPosition = emperorTF.localPosition;
                // The emperor moves down one unit per frame until y reaches -110, so the delay
                // depends on his start height and the frame rate; this loop does not check
                // isPause.
                while (emperorTF.localPosition.y > -110)
                {
                    emperorPosition.y -= 1f;
                    emperorTF.localPosition = emperorPosition;
                    yield return null;
                }
                GameController.GC.ShowWinScene("我说是哪个猪队友退游戏了，原来是你啊皇上！");//成功文字
                yield break;
            }
        }
    }

    IEnumerator Start38Game()
    {
        while (true)
        {
            if (isPause)
            {
                yield return null;
            }
            else
            {
                //5秒后手机闪烁
                yield return new WaitForSeconds(5f);
                // Pause is checked only at the top of each cycle; once a cycle has started, its 5
                // s wait and 2 s flash run through.
                phoneRingImage.SetActive(true);
                yield return new WaitForSeconds(2f);
                phoneRingImage.SetActive(false);
                yield return null;
            }
        }
    }
    #endregion

    public void ClickPhone()
    {
        // isClicked makes later taps do nothing, so Win starts only once. The tap is not gated by
        // isPause or isOver, but Win waits out a pause itself.
        if (isClicked)
        {
            return;
        }
        emperorImg.sprite = emperorSprite;
        // Stopping by name works because the coroutine was started with the same string.
        StopCoroutine("Start38Game");
        StartCoroutine("Win");
        isClicked = true;
    }
}
