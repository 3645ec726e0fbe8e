/*
 * Runs a level where a falling honeycomb races the player, who must place the yellow book on a
 * target spot. Clicking the honeycomb, or dropping the book on the target, starts a coroutine. It
 * lowers the honeycomb one unit per frame to y -80 and moves the emperor: up and to the right
 * while the book is not placed, to the left and turned once it is. When the honeycomb lands, the
 * coroutine records a win only if the book is already placed, waits two seconds and raises
 * isCoroutineOver. Update then shows the win or lose panel once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level8Scene : MonoBehaviour
{
    Transform emperorImageTF;
    Vector3 emperorPosition;
    Transform yellowBookTF;
    Vector3 yellowBookPosition;
    Vector3 yellowBookInitialPosition;
    Vector3 targetPosition;

    bool isOver;
    bool isPause;
    bool isWin;
    /// <summary>
    /// Set by the coroutine when the fall is finished; Update turns it into the result on its next
    /// unpaused frame.
    /// </summary>
    bool isCoroutineOver;

    float X;
    float Y;

    bool isPick;
    bool isBookSuccess;

    Transform honeycombImageTF;
    Vector3 honeycombImagePosition;
    /// <summary>
    /// Makes the honeycomb clickable only once.
    /// </summary>
    bool isClicked;

    private void Awake()
    {
        isOver = false;
        isPause = false;

        emperorImageTF = transform.Find("Images/EmperorImage");
        emperorPosition = emperorImageTF.localPosition;
        yellowBookTF = transform.Find("Images/YellowBookImage");
        yellowBookPosition = yellowBookTF.localPosition;
        yellowBookInitialPosition = yellowBookTF.localPosition;
        targetPosition = transform.Find("Images/PositionImage").localPosition;
        honeycombImageTF = transform.Find("Images/HoneycombImage");
        honeycombImagePosition = honeycombImageTF.localPosition;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        isPause = GameController.GC.isPause;

        if (isOver || isPause)
        {
            return;
        }

        // This check comes before the book lock below, so the result is still reported after the
        // book has been placed.
        if (isCoroutineOver == true)
        {
            isOver = true;
            if (isWin == true)
            {
                GameController.GC.ShowWinScene("皇上你个挨千刀的，你去哪啦！");
                return;
            }
            else
            {
                GameController.GC.ShowLoseScene();
            }
            return;
        }

        // Once the book is placed all input stops, so the honeycomb can no longer be clicked and
        // at most one fall is started.
        if (isBookSuccess == true)
        {
            return;
        }


        if (Input.GetMouseButtonDown(0))
        {
            X = (Input.mousePosition.x - Screen.width / 2f) * (960f / Screen.height);
            Y = (Input.mousePosition.y - Screen.height / 2f) * (960f / Screen.height);
            // One press can hit both the honeycomb and the book, because each test runs on its
            // own.
            if (isClicked == false && X > honeycombImagePosition.x - 42 && X < honeycombImagePosition.x + 42 && Y < honeycombImagePosition.y + 36 && Y > honeycombImagePosition.y - 36)
            {
                isClicked = true;
                StartCoroutine("StartLevel8Game");
            }
            if (X > yellowBookPosition.x - 30 && X < yellowBookPosition.x + 30 && Y < yellowBookPosition.y + 19 && Y > yellowBookPosition.y - 19)
            { 
                isPick = true;

            }
            else
            {
                isPick = false;
            }
        }
        if (Input.GetMouseButton(0) && isPick == true)
        {
            X = (Input.mousePosition.x - Screen.width / 2f) * (960f / Screen.height);
            Y = (Input.mousePosition.y - Screen.height / 2f) * (960f / Screen.height);
            yellowBookTF.localPosition = new Vector3(X, Y, 0);
        }


        if (Input.GetMouseButtonUp(0))
        {
            yellowBookPosition = yellowBookTF.localPosition;
            // The drop box reaches 32 units either side of the target horizontally and 20 units
            // vertically; inside it the book snaps exactly onto the target.
            if (yellowBookPosition.x < targetPosition.x + 32 && yellowBookPosition.x > targetPosition.x - 32
                && yellowBookPosition.y < targetPosition.y + 20 && yellowBookPosition.y > targetPosition.y - 20)
            {
                yellowBookTF.localPosition = targetPosition;
                isBookSuccess = true;
                // A honeycomb already falling from a click keeps its one fall.
                if (isClicked == false)
                {
                    StartCoroutine("StartLevel8Game");
                }
            }
            else
            {
                yellowBookTF.localPosition = yellowBookInitialPosition;
            }
            isPick = false;
            yellowBookPosition = yellowBookTF.localPosition;
        }
    }

    IEnumerator StartLevel8Game()
    {
        while (true)
        {
            if (isPause == true)
            {
                yield return null;
            }
            else
            {
                if (honeycombImagePosition.y > -80)
                {
                    // This flag is read every frame, so a book placed during the fall turns the
                    // emperor around from that frame on.
                    if (isBookSuccess == true)
                    {
                        emperorPosition.x = emperorPosition.x - 0.5f;
                        Quaternion quaternion = emperorImageTF.localRotation;
                        quaternion.y = 180;
                        emperorImageTF.localRotation = quaternion;
                    }
                    else
                    {
                        emperorPosition.x += 0.4f;
                        emperorPosition.y += 0.6f;
                    }
                    emperorImageTF.localPosition = emperorPosition;

                    // From a start at y 0, for example, the honeycomb lands after 80 unpaused
                    // frames.
                    honeycombImagePosition.y--;
                    honeycombImageTF.localPosition = honeycombImagePosition;
                }
                if (honeycombImagePosition.y <= -80)
                {
                    // The result is fixed when the honeycomb lands; a book placed later is too late.
                    if (isBookSuccess == true)
                    {
                        isWin = true;
                    }
                    yield return new WaitForSeconds(2);
                    isCoroutineOver = true;
                    yield break;
                }

                yield return null;
            }
        }
    }
}
