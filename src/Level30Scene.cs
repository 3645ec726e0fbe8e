/*
 * Runs its own drag for two images, water and soil, by polling the mouse each frame instead of
 * using UI drag events. A press inside an image's hit box picks it up, holding moves it to the
 * pointer, and release tests two fixed drop rectangles. A landing shows that image's text for that
 * rectangle, unless the other image already holds it, and the image snaps back. Once water and
 * soil each show a text, the Win coroutine starts once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 30-0
/// Level 30 is won when water and soil each land on a different one of the two targets.
/// </summary>
public class Level30Scene : MonoBehaviour
{
    public Transform waterImageTF;
    private Vector3 waterImagePosition;
    private Vector3 waterImageInitialPosition;

    public Transform soilImageTF;
    private Vector3 soilImagePosition;
    private Vector3 soilImageInitialPosition;

    public GameObject waterText1;
    public GameObject soilText1;
    public GameObject waterText2;
    public GameObject soilText2;

    private bool isOver;
    public bool isPause;
    /// <summary>
    /// Pointer in the parent's local units, shared by both drags and recomputed before each use.
    /// </summary>
    private float X;
    private float Y;
    private bool isPick;
    private bool isSoilPick;

    void Awake()
    {
        isOver = false;
        isPause = false;
        waterImagePosition = waterImageTF.localPosition;
        waterImageInitialPosition = waterImageTF.localPosition;
        soilImagePosition = soilImageTF.localPosition;
        soilImageInitialPosition = soilImageTF.localPosition;
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Read before the early return so the Win coroutine still sees pause changes after isOver
        // is set.
        isPause = GameController.GC.isPause;
        if (isOver || isPause) return;
        // Each drop refuses a rectangle the other image already holds, so both showing a text
        // means they sit on different rectangles.
        if (waterText1.activeInHierarchy || waterText2.activeInHierarchy)
        {
            if (soilText1.activeInHierarchy || soilText2.activeInHierarchy)
            {
                isOver = true;
                StartCoroutine("Win");
            }
        }

        if (!waterText1.activeInHierarchy && !waterText2.activeInHierarchy)
        {
            if (Input.GetMouseButtonDown(0))
            {
                waterImagePosition = waterImageTF.localPosition;
                // Maps screen pixels to a 960-unit-tall space centred on the screen: on 1920x1080,
                // pointer (1500, 540) gives X = 540 * 960 / 1080 = 480 and Y = 0.
                X = (Input.mousePosition.x - Screen.width / 2f) * (960f / Screen.height);
                Y = (Input.mousePosition.y - Screen.height / 2f) * (960f / Screen.height);
                // Hit box 40 wide and 76 tall around the water image's current position.
                if (X > waterImagePosition.x - 20 && X < waterImagePosition.x + 20 && Y < waterImagePosition.y + 38 && Y > waterImagePosition.y - 38)
                {
                    isPick = true;
                }
                else
                {
                    isPick = false;
                }

            }

            if (Input.GetMouseButton(0) && isPick)
            {
                X = (Input.mousePosition.x - Screen.width / 2f) * (960f / Screen.height);
                Y = (Input.mousePosition.y - Screen.height / 2f) * (960f / Screen.height);
                waterImagePosition = new Vector3(X, Y, 0);
                waterImageTF.localPosition = waterImagePosition;
            }

            // Runs on any release, not only after a pick; without a pick, waterImagePosition is
            // the resting position read at the press.
            if (Input.GetMouseButtonUp(0))
            {
                // First rectangle spans x -210..-130 and y -185..-15; the second spans x 160..240
                // and y -160..10, bounds excluded.
                if (waterImagePosition.x < -130 && waterImagePosition.x > -210 && waterImagePosition.y < -15 && waterImagePosition.y > -185 && !soilText1.activeInHierarchy)
                {
                    waterText1.SetActive(true);
                }
                else if (waterImagePosition.x < 240 && waterImagePosition.x > 160 && waterImagePosition.y < 10 && waterImagePosition.y > -160 && !soilText2.activeInHierarchy)
                {
                    waterText2.SetActive(true);
                }
                waterImageTF.localPosition = waterImageInitialPosition;
            }

        }

        if (!soilText1.activeInHierarchy && !soilText2.activeInHierarchy)
        {
            if (Input.GetMouseButtonDown(0))
            {
                soilImagePosition = soilImageTF.localPosition;
                X = (Input.mousePosition.x - Screen.width / 2f) * (960f / Screen.height);
                Y = (Input.mousePosition.y - Screen.height / 2f) * (960f / Screen.height);
                if (X > soilImagePosition.x - 50 && X < soilImagePosition.x + 50 && Y < soilImagePosition.y + 25 && Y > soilImagePosition.y - 25)
                {
                    isSoilPick = true;
                    // The soil image is shown while held and hidden again after a drop outside
                    // both rectangles.
                    soilImageTF.gameObject.SetActive(true);
                }
                else
                {
                    isSoilPick = false;
                }

            }

            if (Input.GetMouseButton(0) && isSoilPick)
            {
                X = (Input.mousePosition.x - Screen.width / 2f) * (960f / Screen.height);
                Y = (Input.mousePosition.y - Screen.height / 2f) * (960f / Screen.height);
                soilImagePosition = new Vector3(X, Y, 0);
                soilImageTF.localPosition = soilImagePosition;
            }

            // Needs isSoilPick, unlike the water release, so a release without a pick neither
            // shows nor hides the soil image.
            if (Input.GetMouseButtonUp(0) && isSoilPick)
            {
                if (soilImagePosition.x < -130 && soilImagePosition.x > -210 && soilImagePosition.y < -15 && soilImagePosition.y > -185 && !waterText1.activeInHierarchy)
                {
                    soilText1.SetActive(true);
                }
                else if (soilImagePosition.x < 240 && soilImagePosition.x > 160 && soilImagePosition.y < 10 && soilImagePosition.y > -160 && !waterText2.activeInHierarchy)
                {
                    soilText2.SetActive(true);
                }
                else
                {
                    soilImageTF.gameObject.SetActive(false);
                }
                soilImageTF.localPosition = soilImageInitialPosition;
            }
        }
    }

    /// <summary>
    /// Waits out pauses one frame at a time, then waits two seconds once; the pause is checked only
    /// before that wait.
    /// </summary>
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
                yield return new WaitForSeconds(2f);

                GameController.GC.ShowWinScene("我们五行相克，不能再在一起了！");
                yield break;
            }
        }
    }

}
