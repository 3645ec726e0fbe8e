/*
 * Runs a timed level. A coroutine started in Awake waits ten seconds, blinks the phone, and then
 * decides the outcome from whether the headset has been dragged on by then. Update polls the
 * shared pause flag from GameController, swaps the headset for its worn image once its DragItem
 * reports a drop, and hit-tests mouse clicks against the line. The coroutines only raise isWin or
 * isLose, and Update turns either flag into one win or lose screen, with isOver making that happen
 * once. If the headset isn't worn when the ringing ends, the emperor is moved frame by frame until
 * the lose flag is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level21Scene : MonoBehaviour {

    private bool isOver;
    public bool isPause;

    private float X;
    private float Y;

    private bool isWin;
    private bool isLose;

    public GameObject headsetImage;
    public GameObject headsettingImage;
    public GameObject phoneImage;
    public GameObject phoneRingingImage;
    public GameObject lolImage;


    public Transform lineTF;
    public Transform lineOKTF;


    public Image emperorImage;
    private bool isWear;

    public Sprite backImage;
    public Sprite emperorImg;

    private bool isLineOK;

    // Use this for initialization
    void Awake () {
        isOver = false;
        isPause = false;

        StartCoroutine("PhoneRing");
	}
	
	void Start () {
        
	}

    // Update is called once per frame
    void Update()
    {
        // Pause is copied from GameController every frame, and both coroutines read this copy
        // rather than GameController directly.
        isPause = GameController.GC.isPause;
        if (isOver || isPause)
            return;

        if (isWin || isLose)
        {
            isOver = true;
            if (isWin)
                GameController.GC.ShowWinScene("皇上你约了臣妾晚上一起赏月的，你人呢？");
            if (isLose)
                GameController.GC.ShowLoseScene();
            return;
        }
        

        // isWear is refreshed every frame before the isLineOK return, so the headset can still be
        // worn after the line has been clicked. PhoneRing reads this value when the ringing ends.
        isWear = headsetImage.GetComponent<DragItem>().isDraged;
        if (isWear)
        {
            headsetImage.SetActive(false);
            headsettingImage.SetActive(true);
        }

        if (isLineOK)
            return;

        if (Input.GetMouseButtonDown(0))
        {
            // Converts the mouse pixel position into units centred on the screen, with 960 units
            // per screen height. On a 1920x1080 screen a click at (1060, 540) gives X = 100 * 960
            // / 1080 ≈ 88.9 and Y = 0.
            X = (Input.mousePosition.x - Screen.width / 2f) * (960 / (float)Screen.height);
            Y = (Input.mousePosition.y - Screen.height / 2f) * (960 / (float)Screen.height);
            // The hit box around the line takes X within 15 units either side and Y from 40 below
            // to 10 above its local position; the bounds are strict.
            if (X > lineTF.localPosition.x - 15f)
            {
                if (X < lineTF.localPosition.x + 15f)
                {
                    if (Y < lineTF.localPosition.y + 10f)
                    {
                        if (Y > lineTF.localPosition.y - 40f)
                        {
                            lineTF.gameObject.SetActive(false);
                            lineOKTF.gameObject.SetActive(true);
                            // Setting isLineOK makes later Updates return before the click test,
                            // so the line can be hit only once.
                            isLineOK = true;
                            lolImage.SetActive(true);
                            emperorImage.sprite = backImage;
                        }
                    }
                }
            }
            
        }
    }

    IEnumerator PhoneRing()
    {
        while (true)
        {
            if (isPause)
                yield return null;
            else
            {
                // isPause is checked only before this ten-second wait, not during the blinking
                // that follows.
                yield return new WaitForSeconds(10f);
                headsetImage.GetComponent<DragItem>().stopDrag = true;
                // There are three ringing/idle blinks of 0.5 s each, three seconds in all, before
                // the outcome is chosen.
                phoneImage.SetActive(false);
                phoneRingingImage.SetActive(true);
                yield return new WaitForSeconds(0.5f);
                phoneImage.SetActive(true);
                phoneRingingImage.SetActive(false);
                yield return new WaitForSeconds(0.5f);
                phoneImage.SetActive(false);
                phoneRingingImage.SetActive(true);
                yield return new WaitForSeconds(0.5f);
                phoneImage.SetActive(true);
                phoneRingingImage.SetActive(false);
                yield return new WaitForSeconds(0.5f);
                phoneImage.SetActive(false);
                phoneRingingImage.SetActive(true);
                yield return new WaitForSeconds(0.5f);
                phoneImage.SetActive(true);
                phoneRingingImage.SetActive(false);
                yield return new WaitForSeconds(0.5f);

                // If the headset is worn, the level wins after one more second. Otherwise the
                // emperor sprite is swapped and StartMove begins, which ends in a loss.
                if (isWear)
                {
                    yield return new WaitForSeconds(1f);
                    isWin = true;
                }
                else
                {
                    emperorImage.sprite = emperorImg;
                    StartCoroutine("StartMove");
                }
                yield break;
            }
        }

    }
    IEnumerator StartMove()
    {
        while (true)
        {
            if (isPause)
                yield return null;
            else
            {
                Vector3 emperorPos = emperorImage.GetComponent<Transform>().localPosition;
                // Each unpaused frame moves the emperor +1 in x and -0.5 in y. Starting from x = 0
                // it takes 100 frames to reach the 100 threshold, so the delay depends on frame
                // rate.
                emperorPos.x++;
                emperorPos.y -= 0.5f;
                emperorImage.GetComponent<Transform>().localPosition = emperorPos;
                Debug.Log(emperorPos);
                if (emperorPos.x >= 100f)
                {
                    isLose = true;
                    yield break;
                }
                yield return null;
            }
        }
    }

}
