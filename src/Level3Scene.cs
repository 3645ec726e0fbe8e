/*
 * Runs a timed drag. A coroutine moves the queen image up and to the right for 365 unpaused
 * frames, and once her y passes -200 Update ends the level. The player wins only if the flower
 * sits at the snapped spot (-100, -80) at that moment. Meanwhile Update lets the player grab the
 * flower and drag it in canvas units. On release, the flower snaps into the girl's hand if it
 * lands inside her box; otherwise it returns to its start.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Level3Scene : MonoBehaviour
{
    private Transform queenImageTF;
    /// <summary>
    /// Only the coroutine writes queenPosition and Update reads it, so the end test uses the last
    /// value set rather than a fresh read of the transform.
    /// </summary>
    private Vector3 queenPosition;

    private Transform flowerTF;
    private Vector3 flowerPosition;
    private Vector3 flowerInitialPosition;

    private Vector3 girlPosition;

    bool isOver;
    public bool isPause;

    float X;
    float Y;

    bool isPick;//标记是否拿起花

    public Text ispickText;

    void Awake()
    {
        isOver = false;
        isPause = false;

        queenImageTF = transform.Find("Images/QueenImage");
        queenPosition = queenImageTF.localPosition;

        flowerTF = transform.Find("Images/FlowerImage");
        flowerPosition = flowerTF.localPosition;
        flowerInitialPosition = flowerTF.localPosition;

        // Only the girl's position is cached; her drop box is 180 by 76 units around it.
        girlPosition = transform.Find("Images/GirlImage").localPosition;
    }

    // Use this for initialization
    void Start()
    {
        //开启的协程
        StartCoroutine("StartLevel3Game");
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
        //如果王后移到下面屏幕中则结束游戏
        if (queenPosition.y > -200)
        {
            isOver = true;
            StopCoroutine("StartLevel3Game");
            flowerPosition = flowerTF.localPosition;
            // The target is the same vector written on a successful drop, so this matches only
            // after a snap into the hand.
            if (flowerPosition != new Vector3(-100f, -80f, 0f)) //如果花不在小姑娘的手里则皇上输
            {
                GameController.GC.ShowLoseScene();
            }
            else //皇上赢
            {
                GameController.GC.ShowWinScene("你居然背着老娘在这里撩妹纸！");
            }
            return;
        }
        //点击时位置方法
        if (Input.GetMouseButtonDown(0))
        {
            X = (Input.mousePosition.x - Screen.width / 2f) * (960f / Screen.height);
            Y = (Input.mousePosition.y - Screen.height / 2f) * (960f / Screen.height);
            // The grab area is 92x72 units around where the flower was last released (the start
            // after a miss).
            if (X > flowerPosition.x - 46 && X < flowerPosition.x + 46 && Y < flowerPosition.y + 36 && Y > flowerPosition.y - 36)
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
            flowerTF.localPosition = new Vector3(X, Y, 0f);
        }
        //松开时的位置方法
        if (Input.GetMouseButtonUp(0))
        {
            // Reading from the transform makes the box test use the spot where the drag left the
            // flower.
            flowerPosition = flowerTF.localPosition;
            //判断是否在可拖动物体的图片区域内
            if (flowerPosition.x < (girlPosition.x + 90)
                && flowerPosition.x > (girlPosition.x - 90)
                && flowerPosition.y < (girlPosition.y + 38)
                && flowerPosition.y > (girlPosition.y - 38)
                ) //如果在小姑娘图里则移动到小姑娘的手里
            {
                // The snapped value is not copied into flowerPosition, which keeps the release
                // spot.
                flowerTF.localPosition = new Vector3(-100f, -80f, 0f);
            }
            else //不能连线时物体移动至初始位置
            {
                flowerPosition = flowerInitialPosition;
                flowerTF.localPosition = flowerInitialPosition;
            }
            // Clearing isPick means a held button cannot drag again until a new press lands on the
            // flower.
            isPick = false;
        }
    }
#region 开始游戏王后移动协程
    IEnumerator StartLevel3Game()
    {
        for (int i = 0; i < 365; i++)
        {
            //判断是否暂停
            if (isPause)
            {
                // Decrementing i keeps paused frames from counting, so the queen always takes 365
                // moving frames: 36.5 units right and 182.5 up in total. If she starts at or below
                // y = -382.5 she never passes -200, and the level does not end.
                i--;
                yield return null;
            }
            else
            {
                //控制王后斜向上移动
                queenPosition.x += 0.1f;
                queenPosition.y += 0.5f;
                queenImageTF.localPosition = queenPosition;
                yield return null;
            }
        }
    }
#endregion
}
