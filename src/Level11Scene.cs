/*
 * Runs a swing level: pressing the land image pushes the swing higher, and three pushes in a row
 * launch the queen off it for the win. Update takes the press and checks pause and win. The
 * coroutines StartLevel11Game, StartLevel11Game1 and QueenFly swing up, swing back or move the
 * queen, and all share swingImageRotation, count and isCanClick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level11Scene : MonoBehaviour {

    Transform queenImageTF, swingImageTF;
    Vector3 queenPosition, LandPosition;
    Quaternion swingImageRotation;

    bool isOver, isWin, isClick, isCanClick;
    public bool isPause;
    public int count;
    float X, Y;

    private void Awake()
    {
        count = 0;
        isOver = false;
        isPause = false;
        isCanClick = true;
        queenImageTF = transform.Find("Images/SwingImage/QueenImage");
        queenPosition = queenImageTF.localPosition;
        swingImageTF = transform.Find("Images/SwingImage");
        swingImageRotation = swingImageTF.localRotation;
        LandPosition = transform.Find("Images/LandImage").localPosition;
    }
    void Start () {
	
	}
	
	void Update () {
        isPause = GameController.GC.isPause;
        if (isOver || isPause) return;
        if (isWin)
        {
            isOver = true;
            GameController.GC.ShowWinScene("呀，爱妃，你怎么飞出去了!");
        }
        // Once the swing is back at z 0 or below, the run of pushes is lost and counting restarts.
        if(swingImageRotation.z <= 0)
        {
            count = 0;
        }
        if (!isCanClick)
        {
            return;
        }
		if(Input.GetMouseButtonDown(0))
        {
            X = (Input.mousePosition.x - Screen.width / 2f) * 960 / Screen.height;
            Y = (Input.mousePosition.y - Screen.height / 2f) * 960 / Screen.height;
            if(X > LandPosition.x - 64 && X < LandPosition.x + 64 && Y < LandPosition.y + 43 && Y > LandPosition.y - 43)
            {
                // Clicks stay off until the downswing drops below z 0.1, so each swing takes one
                // push.
                isCanClick = false;
                count++;
                // Stops a running downswing so the new upswing starts from the current angle.
                StopAllCoroutines();
                StartCoroutine("StartLevel11Game");
            }
        }
	}
    IEnumerator StartLevel11Game()
    {
        while(true)
        {
            if (isPause)
            {
                yield return null;
                continue;
            }
            // The swing rises 0.01 per frame up to 0.3 times count. The first push reaches 0.3 in
            // about 30 frames and the second 0.6. After the third reaches 0.9, the queen flies
            // instead of swinging back.
            if(swingImageRotation.z < 0.3 * count)
            {
                swingImageRotation.z += 0.01f;
                swingImageTF.localRotation = swingImageRotation;
                yield return null;
            }
            else
            {
                if(count < 3)
                {
                    StartCoroutine("StartLevel11Game1");
                }
                else
                {
                    StartCoroutine("QueenFly");
                }
                yield break;
            }
        }
    }
    IEnumerator StartLevel11Game1()
    {
        while(true)
        {
            if (isPause)
            {
                yield return null;
                continue;
            }
            // Clicks reopen while z is between 0 and 0.1, roughly 10 frames in which a push still
            // adds to count.
            if(swingImageRotation.z < 0.1f)
            {
                isCanClick = true;
            }
            if (swingImageRotation.z > 0)
            {
                swingImageRotation.z -= 0.01f;
                swingImageTF.localRotation = swingImageRotation;
                yield return null;
            }
            else
            {
                yield break;
            }
        }
    }
    IEnumerator QueenFly()
    {
        while (true)
        {
            if (isPause)
            {
                yield return null;
                continue;
            }
            // The queen moves 2 units right per frame until x passes 140.
            if (queenPosition.x > 140)
            {
                isWin = true;
                yield break;
            }
            queenPosition.x += 2;
            queenImageTF.localPosition = queenPosition;
            yield return null;
        }
    }
}
