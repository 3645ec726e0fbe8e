/*
 * Runs a bird-drop scene. A coroutine flies the bird right 2 units a frame and wraps it from 400
 * to -400. Each click inside the bird's 82 by 58 box starts a new drop coroutine from just below
 * it. What a drop does depends only on its start x: two bands stop at y -120 and stay, a middle
 * band moves the emperor and queen and then sets isWin, and the rest fall to -300 and are
 * destroyed. Update turns isWin into the win screen on its next unpaused frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Level5Scene : MonoBehaviour
{
    public GameObject shitImage;

    private Transform queenImageTF;
    private Vector3 queenPosition;

    private Transform emperorImageTF;
    private Vector3 emperorPosition;

    private Transform birdTF;
    private Vector3 birdPosition;

    bool isOver;
    public bool isPause;
    /// <summary>
    /// A StartShitting run sets this and Update reads it, so the win screen appears on a later
    /// frame.
    /// </summary>
    bool isWin;

    float X;
    float Y;

    void Awake()
    {
        isOver = false;
        isPause = false;
        isWin = false;

        emperorImageTF = transform.Find("Images/EmperorImage");
        emperorPosition = emperorImageTF.localPosition;

        queenImageTF = transform.Find("Images/QueenImage");
        queenPosition = queenImageTF.localPosition;

        birdTF = transform.Find("Images/BirdImage");
        birdPosition = birdTF.localPosition;
    }

    // Use this for initialization
    void Start()
    {
        //开启的协程
        StartCoroutine("StartLevel5Game");

    }

    // Update is called once per frame
    void Update()
    {
        //控制的暂停
        isPause = GameController.GC.isPause;
        if (isPause || isOver)
        {
            return;
        }
        if (isWin)
        {
            GameController.GC.ShowWinScene("难道我们的爱情，连一起接一坨屎都不愿意面对么？");
            isOver = true;
            return;
        }
        //当用户点击屏幕则触发下面代码
        if (Input.GetMouseButtonDown(0))
        {
            //获得当前鼠标坐标
            X = (Input.mousePosition.x - Screen.width / 2f) * (960f / Screen.height);
            // Each hit starts its own coroutine, so several drops can fall at once; the drops do
            // not check isPause.
            Y = (Input.mousePosition.y - Screen.height / 2f) * (960f / Screen.height);


            // 通过用户鼠标点击位置与鸟的所在位置的范围判断用户所点击鸟
            if (X > birdPosition.x - 41f && X < birdPosition.x + 41f
                && Y < birdPosition.y + 29 && Y > birdPosition.y - 29)
            {
                //开启鸟拉屎的协程
                StartCoroutine("StartShitting");
            }
        }
    }

#region 管理鸟飞行的协程
    IEnumerator StartLevel5Game()
    {
        while (true)
        {
            //判断游戏是否暂停中
            if (isPause)
            {
                yield return null;
            }
            else //没有暂停
            {
                //实时修改鸟的坐标
                birdPosition.x += 2f;
                // E.g. at x 398 the next step gives 400, which wraps to -400.
                if (birdPosition.x >= 400f)
                {
                    birdPosition.x = -400f;
                }
                birdTF.localPosition = birdPosition;
                yield return null;
            }
        }

    }
#endregion


#region 管理便便掉落的协程
    IEnumerator StartShitting()
    {
        //实例化一坨便便
        GameObject shitGO = Instantiate(shitImage,
            transform.Find("Images/ShitImageParent"));
        // The first loop tests the transform, so its first check uses the instantiated object's
        // own local y, not shitPosition.
        Vector3 shitPosition = shitGO.GetComponent<Transform>().localPosition;
        
        //设置便便初始掉落点
        shitPosition.x = birdPosition.x;
        shitPosition.y = birdPosition.y - 30f;
        
        // Drops starting with x in (-40, 10) or (70, 130) fall 2 units a frame, stop once y goes
        // below -120, and are left in place.
        if( (shitPosition.x >-40f && shitPosition.x < 10f )|| (shitPosition.x > 70f && shitPosition.x < 130f))
        {
            //保证便便刚出来是在屏幕里的
            while (shitGO.GetComponent<Transform>().localPosition.y >= -120f)
            {
                shitPosition.y -= 2f;
                shitGO.GetComponent<Transform>().localPosition = shitPosition;
                yield return null;
            }
        }
        else //当便便出屏幕时
        {
            
            // All other drops fall to -300 and are destroyed; only an x in (10, 70) triggers the
            // effects below. E.g. with the bird at x 40, the drop starts at 40 and wins.
            while (shitGO.GetComponent<Transform>().localPosition.y > -300f)
            {
                shitPosition.y -= 2f;
                shitGO.GetComponent<Transform>().localPosition = shitPosition;
                // Past y -75 the emperor is set to x -50 and the queen to x 132; this repeats each
                // frame until the drop passes -150.
                if ((shitPosition.y < -75f) &&(shitPosition.x > 10f && shitPosition.x < 70f))
                {
                    //修改王后皇上坐标
                    emperorPosition.x = -50f;
                    emperorImageTF.localPosition = emperorPosition;

                    queenPosition.x = 132f;
                    queenImageTF.localPosition = queenPosition;
                }
                if ((shitPosition.y < -150f) && (shitPosition.x > 10f && shitPosition.x < 70f))
                {
                    isWin = true;
                    // Breaking here leaves the drop on screen and skips Destroy.
                    yield break;
                }

                yield return null;
            }
            //便便掉出屏幕，销毁便便对象
            Destroy(shitGO);
        }
        yield break;
    }
    #endregion
}
