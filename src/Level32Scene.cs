/*
 * Lets the player drag two food items with the mouse, each through the same per-frame press, hold
 * and release logic. Five 54x54 squares count as losses and one 100x40 rectangle counts as a win;
 * either way the food is destroyed and finished, while a drop elsewhere snaps it back. After both
 * foods finish, Over waits two seconds and shows the win scene only when both landed in the win
 * rectangle, otherwise the lose scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 32-0
/// </summary>
public class Level32Scene : MonoBehaviour
{
    public Transform food1TF;
    private Vector3 food1Position;
    private Vector3 food1InitialPosition;

    public Transform food2TF;
    private Vector3 food2Position;
    private Vector3 food2InitialPosition;

    /// <summary>
    /// Set in the same branch that destroys the food, so later frames never touch its destroyed
    /// transform.
    /// </summary>
    private bool isFood1Over;
    private bool isFood2Over;
    private bool isOver;
    /// <summary>
    /// Refreshed from GameController every frame before the early return, so Over still sees pauses
    /// after isOver is set.
    /// </summary>
    public bool isPause;
    private float X;
    private float Y;
    private bool isPick1;
    private bool isPick2;
    /// <summary>
    /// loseCount plus winCount counts finished foods; reaching 2 ends the level.
    /// </summary>
    private int loseCount;
    private int winCount;
    public Image emperorImg;
    public Sprite sprite1;
    public Sprite sprite2;

    void Awake()
    {
        isOver = false;
        isPause = false;
        food1Position = food1TF.localPosition;
        food1InitialPosition = food1TF.localPosition;
        food2Position = food2TF.localPosition;
        food2InitialPosition = food2TF.localPosition;
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        isPause = GameController.GC.isPause;
        if (isOver || isPause) return;
        // Checked before input handling, so the end is detected on the frame after the second food
        // finishes.
        if (winCount + loseCount == 2)
        {
            isOver = true;
            StartCoroutine("Over");
        }

        if (!isFood1Over)
        {
            if (Input.GetMouseButtonDown(0))
            {
                food1Position = food1TF.localPosition;
                // Screen pixels to a 960-unit-tall space centred on the screen: on a 1280x960
                // screen the scale is 1, so pointer (700, 300) gives X = 60 and Y = -180.
                X = (Input.mousePosition.x - Screen.width / 2f) * (960f / Screen.height);
                Y = (Input.mousePosition.y - Screen.height / 2f) * (960f / Screen.height);
                // 40x40 hit box around the food's current position.
                if (X > food1Position.x - 20 && X < food1Position.x + 20 && Y < food1Position.y + 20 && Y > food1Position.y - 20)
                {
                    isPick1 = true;
                }
                else
                {
                    isPick1 = false;
                }

            }

            if (Input.GetMouseButton(0) && isPick1)
            {
                X = (Input.mousePosition.x - Screen.width / 2f) * (960f / Screen.height);
                Y = (Input.mousePosition.y - Screen.height / 2f) * (960f / Screen.height);
                food1Position = new Vector3(X, Y, 0);
                food1TF.localPosition = food1Position;
            }

            // Runs on every release; without a pick, food1Position is the resting position read at
            // the press.
            if (Input.GetMouseButtonUp(0))
            {
                // Lose squares are centred at (-150, -200), (-30, -140), (130, -140), (140, -260)
                // and (-70, -260), each with half-size 27; zones are tested in order and the first
                // match decides.
                if (food1Position.x < -123 && food1Position.x > -177 && food1Position.y < -173 && food1Position.y > -227)
                {
                    Destroy(food1TF.gameObject);
                    loseCount++;
                    isFood1Over = true;
                }
                else if (food1Position.x < -3 && food1Position.x > -57 && food1Position.y < -113 && food1Position.y > -167)
                {
                    Destroy(food1TF.gameObject);
                    loseCount++;
                    isFood1Over = true;
                }
                else if (food1Position.x < 157 && food1Position.x > 103 && food1Position.y < -113 && food1Position.y > -167)
                {
                    Destroy(food1TF.gameObject);
                    loseCount++;
                    isFood1Over = true;
                }
                else if (food1Position.x < 167 && food1Position.x > 113 && food1Position.y < -233 && food1Position.y > -287)
                {
                    Destroy(food1TF.gameObject);
                    loseCount++;
                    isFood1Over = true;
                }
                else if (food1Position.x < -43 && food1Position.x > -97 && food1Position.y < -233 && food1Position.y > -287)
                {
                    Destroy(food1TF.gameObject);
                    loseCount++;
                    isFood1Over = true;
                }
                else if (food1Position.x < -30 && food1Position.x > -130 && food1Position.y < -295 && food1Position.y > -335)
                {
                    // Win rectangle spans x -130..-30 and y -335..-295, reached only after no lose
                    // square matched.
                    Destroy(food1TF.gameObject);
                    winCount++;
                    if (winCount == 1)
                    {
                        // Both foods share one counter, so whichever food wins first shows sprite1
                        // and the second win shows sprite2.
                        emperorImg.sprite = sprite1;
                    }
                    else if (winCount == 2)
                    {
                        emperorImg.sprite = sprite2;
                    }
                    isFood1Over = true;
                }
                else
                {
                    // A miss returns the food to where the level started, not to where this drag
                    // began.
                    food1TF.localPosition = food1InitialPosition;
                }
            }
        }

        // Repeats food 1's logic with its own pick flag and position, sharing the same zones and
        // counters.
        if (!isFood2Over)
        {
            if (Input.GetMouseButtonDown(0))
            {
                food2Position = food2TF.localPosition;
                X = (Input.mousePosition.x - Screen.width / 2f) * (960f / Screen.height);
                Y = (Input.mousePosition.y - Screen.height / 2f) * (960f / Screen.height);
                if (X > food2Position.x - 20 && X < food2Position.x + 20 && Y < food2Position.y + 20 && Y > food2Position.y - 20)
                {
                    isPick2 = true;
                }
                else
                {
                    isPick2 = false;
                }

            }

            if (Input.GetMouseButton(0) && isPick2)
            {
                X = (Input.mousePosition.x - Screen.width / 2f) * (960f / Screen.height);
                Y = (Input.mousePosition.y - Screen.height / 2f) * (960f / Screen.height);
                food2Position = new Vector3(X, Y, 0);
                food2TF.localPosition = food2Position;
            }

            if (Input.GetMouseButtonUp(0))
            {
                if (food2Position.x < -123 && food2Position.x > -177 && food2Position.y < -173 && food2Position.y > -227)
                {
                    Destroy(food2TF.gameObject);
                    loseCount++;
                    isFood2Over = true;
                }
                else if (food2Position.x < -3 && food2Position.x > -57 && food2Position.y < -113 && food2Position.y > -167)
                {
                    Destroy(food2TF.gameObject);
                    loseCount++;
                    isFood2Over = true;
                }
                else if (food2Position.x < 157 && food2Position.x > 103 && food2Position.y < -113 && food2Position.y > -167)
                {
                    Destroy(food2TF.gameObject);
                    loseCount++;
                    isFood2Over = true;
                }
                else if (food2Position.x < 167 && food2Position.x > 113 && food2Position.y < -233 && food2Position.y > -287)
                {
                    Destroy(food2TF.gameObject);
                    loseCount++;
                    isFood2Over = true;
                }
                else if (food2Position.x < -43 && food2Position.x > -97 && food2Position.y < -233 && food2Position.y > -287)
                {
                    Destroy(food2TF.gameObject);
                    loseCount++;
                    isFood2Over = true;
                }
                else if (food2Position.x < -30 && food2Position.x > -130 && food2Position.y < -295 && food2Position.y > -335)
                {
                    Destroy(food2TF.gameObject);
                    winCount++;
                    if (winCount == 1)
                    {
                        emperorImg.sprite = sprite1;
                    }
                    else if (winCount == 2)
                    {
                        emperorImg.sprite = sprite2;
                    }
                    isFood2Over = true;
                }
                else
                {
                    food2TF.localPosition = food2InitialPosition;
                }
            }
        }
    }

    IEnumerator Over()
    {
        while (true)
        {
            if (isPause)
            {
                yield return null;
            }
            else
            {
                // Pause is checked only before this wait; pausing during it does not delay the
                // result.
                yield return new WaitForSeconds(2f);
                // Win needs two wins; one win and one loss, or two losses, lead to the lose scene.
                if (winCount == 2)
                {
                    GameController.GC.ShowWinScene("你的胸比我还大，分手吧！");
                }
                else
                {
                    GameController.GC.ShowLoseScene("吃饱喝足啦，上朝去咯！");
                }
                yield break;
            }
        }
    }
}
