/*
 * Runs a level where the emperor image walks on its own and the player must drag the floor image
 * into a gap before he reaches it. A coroutine moves the emperor one step per frame. Update copies
 * the pause flag from GameController, opens each door as he passes it, and ends the level with a
 * loss or a win at fixed x positions. A drag converts the pointer into the level's local units,
 * and a drop inside the target box snaps the floor into place and locks it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level7Scene : MonoBehaviour
{
    /// <summary>
    /// The coroutine steps this copy and writes it back to the transform after each step, so the
    /// position checks in Update read its latest value.
    /// </summary>
    Transform emperorImageTF;
    Vector3 emperorPosition;
    Transform floorTF;
    Vector3 floorPosition;
    /// <summary>
    /// Where the floor returns when it is dropped outside the target box.
    /// </summary>
    Vector3 floorInitialPosition;

    bool isOver;
    bool isPause;

    public GameObject doorImage1;
    public GameObject doorImage2;
    public GameObject doorOpen1;
    public GameObject doorOpen2;

    float X;
    float Y;

    bool isPick;
    bool isFloorSuccess;

    private void Awake()
    {
        isOver = false;
        isPause = false;

        emperorImageTF = transform.Find("Images/EmperorImage");
        emperorPosition = emperorImageTF.localPosition;
        floorTF = transform.Find("Images/FloorImage");
        floorPosition = floorTF.localPosition;
        floorInitialPosition = floorTF.localPosition;
    }

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("StartLevel7Game");
    }

    // Update is called once per frame
    void Update()
    {
        // The coroutine reads this field rather than GameController, so the walk only pauses once
        // Update has copied the flag.
        isPause = GameController.GC.isPause;

        if (isOver || isPause)
        {
            // The walk waits by itself while paused; it is stopped only when the level is over.
            if (isOver)
            {
                StopCoroutine("StartLevel7Game");
            }
            return;
        }

        // Along the row y == 1 the emperor passes door 1 at x -160, the loss test at -120, door 2
        // at 20 and the win test at 60.
        if (emperorPosition.x == -160 && emperorPosition.y == 1)
        {
            doorImage1.SetActive(false);
            doorOpen1.SetActive(true);
        }
        if (emperorPosition.x == 20 && emperorPosition.y == 1)
        {
            doorImage2.SetActive(false);
            doorOpen2.SetActive(true);
        }
        if (emperorPosition.x == -120 && emperorPosition.y == 1 && isFloorSuccess == false)
        {
            isOver = true;
            GameController.GC.ShowLoseScene();
            return;
        }
        if (emperorPosition.x == 60 && emperorPosition.y == 1 && isFloorSuccess == true)
        {
            isOver = true;
            GameController.GC.ShowWinScene("皇上你是不是送错对象了？");
            return;
        }



        // Once the floor is placed, input is ignored so the floor stays locked, but the win check
        // above still runs.
        if (isFloorSuccess == true)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            // Converts pixels into units where the screen is 960 tall with the origin at its
            // centre; on a 1920x1080 screen, a press at (1440, 540) gives X ≈ 426.7 and Y = 0.
            X = (Input.mousePosition.x - Screen.width / 2f) * (960f / Screen.height);
            Y = (Input.mousePosition.y - Screen.height / 2f) * (960f / Screen.height);
            // A press counts as a hit within 37 units horizontally and 35 units vertically of the
            // floor's resting position.
            if (X > floorPosition.x - 37 && X < floorPosition.x + 37 && Y < floorPosition.y + 35 && Y > floorPosition.y - 35)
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
            floorTF.localPosition = new Vector3(X, Y, 0);
        }

        if (Input.GetMouseButtonUp(0))
        {
            floorPosition = floorTF.localPosition;
            // The target box reaches 25 units either side of (-48, -42.2), the point the floor
            // snaps to.
            if (floorPosition.x < -23 && floorPosition.x > -73 && floorPosition.y < -17.2f && floorPosition.y > -67.2f)
            {
                floorTF.localPosition = new Vector3(-48, -42.2f, 0);
                isFloorSuccess = true;
            }
            else
            {
                floorTF.localPosition = floorInitialPosition;
            }
            isPick = false;
            // Stored again so the next press is tested against where the floor now rests.
            floorPosition = floorTF.localPosition;
        }
    }

    /// <summary>
    /// Moves the emperor one unit left per frame until x is -170, then one unit up per frame. On
    /// the frame y reaches 1, x gains 2, so from then on each frame nets one unit right, for
    /// example -170, -168, -167.
    /// </summary>
    IEnumerator StartLevel7Game()
    {
        while (true)
        {
            if (isPause == true)
            {
                yield return null;
            }
            else
            {
                if (emperorPosition.x != -170)
                {
                    emperorPosition.x--;
                }
                else
                {
                    emperorPosition.y++;
                }


                if (emperorPosition.y == 1)
                {
                    emperorPosition.x = emperorPosition.x + 2;
                }
                emperorImageTF.localPosition = emperorPosition;

                yield return null;
            }
        }
    }
}
