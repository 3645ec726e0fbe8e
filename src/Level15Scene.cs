/*
 * Runs a level where the emperor and queen walk right together and the player must drag the plus
 * image onto the box image attached to the emperor before he passes x 200. Update handles the drag
 * and the end checks, and StartLevel15Game moves both figures and sets isLose. A successful drop
 * stops that walk and starts Help, which moves the emperor, plays the help animation and sets
 * isHelped for the win.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class Level15Scene : MonoBehaviour {

    Transform emperorImageTF, queenImageTF, plusImageTF, boxImageTF;
    Vector3 emperorPosition, queenPosition, plusImagePosition, plusInitialPosition, boxImagePosition;

    bool isOver, isPick, isPlus, isPut, isHelped, isLose;
    public bool isPause;

    public Animator anim;
    public Sprite boxImg;

    float X, Y;

    private void Awake()
    {
        isOver = false;
        isPause = false;
        emperorImageTF = transform.Find("Images/EmperorImage");
        emperorPosition = emperorImageTF.localPosition;
        queenImageTF = transform.Find("Images/QueenImage");
        queenPosition = queenImageTF.localPosition;
        plusImageTF = transform.Find("Images/PlusImage");
        plusImagePosition = plusImageTF.localPosition;
        plusInitialPosition = plusImagePosition;
        boxImageTF = transform.Find("Images/EmperorImage/BoxImage");
    }
    void Start () {
        StartCoroutine("StartLevel15Game");
	}
	void Update () {
        isPause = GameController.GC.isPause;
        if (isOver || isPause)
            return;

        // Win is checked before loss, and isOver keeps later frames from reaching either branch
        // again.
        if(isHelped)
        {
            isOver = true;
            GameController.GC.ShowWinScene("皇上，你这是耍流氓呢吗皇上！");
        }
        if (isLose)
        {
            isOver = true;
            GameController.GC.ShowLoseScene("别只顾着谈恋爱啊皇上，你的子民快不行了！");
            return;
        }
        if (isPut)
        {
            // After a drop, the plus follows the box in world space each frame and input stops.
            plusImageTF.position = boxImageTF.position;
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            // The position is re-read on each press because the last release may have reset it.
            plusImagePosition = plusImageTF.localPosition;
            X = (Input.mousePosition.x - Screen.width / 2f) * 960 / Screen.height;
            Y = (Input.mousePosition.y - Screen.height / 2f) * 960 / Screen.height;

            //如果点击的是加号
            if (X > plusImagePosition.x - 19 && X < plusImagePosition.x + 19 && Y < plusImagePosition.y + 20 && Y > plusImagePosition.y - 20)
            {
                isPick = true;
                plusImageTF.gameObject.SetActive(true);
            }
            else isPick = false;
        }
        if (Input.GetMouseButton(0))
        {
            if(isPick)
            {
                X = (Input.mousePosition.x - Screen.width / 2f) * 960 / Screen.height;
                Y = (Input.mousePosition.y - Screen.height / 2f) * 960 / Screen.height;
                plusImagePosition = new Vector3(X, Y, 0);
                plusImageTF.localPosition = plusImagePosition;
            }
        }
        if(Input.GetMouseButtonUp(0))
        {
            //如果加号放在盒子上则放上加号
            if(plusImageTF.position.x < boxImageTF.position.x + 28)
                if(plusImageTF.position.x > boxImageTF.position.x - 28)
                    if(plusImageTF.position.y < boxImageTF.position.y + 27)
                        if (plusImageTF.position.y > boxImageTF.position.y - 27)
                        {
                            isPut = true;
                            plusImageTF.gameObject.SetActive(false);
                            transform.Find("Images/EmperorImage/BoxImage").GetComponent<Image>().sprite = boxImg;
                            // Stopping the walk freezes emperorPosition, so isLose can no longer
                            // be set.
                            StopCoroutine("StartLevel15Game");
                            StartCoroutine("Help");
                            return;
                        }

            // A missed drop, or a release without a grab, sends the plus back to its start.
            plusImageTF.localPosition = plusInitialPosition;
            plusImageTF.gameObject.SetActive(true);
        }
    }
    IEnumerator StartLevel15Game()
    {
        while(true)
        {
            if (isPause)
            {
                yield return null;
                continue;
            }
            // Both move 0.4 units per frame, so an emperor starting at x 100 passes 200 after 250
            // unpaused frames.
            emperorPosition.x += 0.4f;
            queenPosition.x += 0.4f;
            emperorImageTF.localPosition = emperorPosition;
            queenImageTF.localPosition = queenPosition;

            //如果皇上跑走,则游戏失败
            if (emperorPosition.x > 200)
            {
                isLose = true;
            }
            yield return null;
        }
    }
    IEnumerator Help()
    {
        Vector3 emperorPos = emperorImageTF.localPosition;
        Vector3 targetPos = new Vector3(61f, -102, 0f);
        while (true)
        {
            if(isPause)
            {
                yield return null;
                continue;
            }
            // Eases the emperor toward (61, -102), covering 1/120 of the remaining distance each
            // frame; from y -200 the first step adds 98/120 ≈ 0.82. The loop ends once he is
            // within 20 units below the target y. If he already is, it goes straight to the
            // animation.
            while (emperorImageTF.localPosition.y <= targetPos.y - 20f)
            {
                emperorPos.x += (targetPos.x - emperorPos.x) / 120f;
                emperorPos.y += (targetPos.y - emperorPos.y) / 120f;
                emperorImageTF.localPosition = emperorPos;
                yield return null;
            }

            anim.SetBool("help", true);
            // The 3-second wait lets the help animation play before isHelped triggers the win
            // screen.
            yield return new WaitForSeconds(3f);
            isHelped = true;
            yield break;
        }
    }
}
