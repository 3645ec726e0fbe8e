/*
 * Runs a pouring level: the player drags the kettle into a target zone, where it snaps into place.
 * A coroutine then tilts it and plays a three-step sequence ending in the win. Update handles
 * picking, dragging and dropping until the kettle is placed, and after that only waits for the
 * isWin flag set by StartLevel12Game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level12Scene : MonoBehaviour {

    Transform kettleImageTF;
    Vector3 kettleImagePosition;
    GameObject waterImage, waterFinalImage, uglilyImage;

    bool isOver, isPick, isKettleOver, isWin;
    public bool isPause;
    float X, Y;

    public Sprite emperorImg;
    public Animator waterAnim;

	private void Awake()
    {
        isOver = false;
        isPause = false;
        isKettleOver = false;
        isWin = false;
        kettleImageTF = transform.Find("Images/KettleImage");
        kettleImagePosition = kettleImageTF.localPosition; 
        waterImage = transform.Find("Images/WaterImage").gameObject;
        // The three sequence images start hidden, and the coroutine shows them one at a time.
        waterImage.SetActive(false);
        waterFinalImage = transform.Find("Images/WaterFinalImage").gameObject;
        waterFinalImage.SetActive(false);
        uglilyImage = transform.Find("Images/UglilyImage").gameObject;
        uglilyImage.SetActive(false);
    }
    void Start () {
	}
	void Update () {
        isPause = GameController.GC.isPause;
        if (isOver || isPause)
            return;
        if(isWin)
        {
            isOver = true;
            GameController.GC.ShowWinScene("天哪，你是谁啊你？");
        }
        // After a successful drop, input is ignored and the coroutine drives the rest.
        if(isKettleOver)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            X = (Input.mousePosition.x - Screen.width / 2f) * 960 / Screen.height;
            Y = (Input.mousePosition.y - Screen.height / 2f) * 960 / Screen.height;
            if (X > kettleImagePosition.x - 47 && X < kettleImagePosition.x + 47 && Y < kettleImagePosition.y + 32 && Y > kettleImagePosition.y - 32)
            {
                isPick = true;
            }
            else isPick = false;
        }
        if (Input.GetMouseButton(0))
        {
            if(isPick)
            {
                X = (Input.mousePosition.x - Screen.width / 2f) * 960 / Screen.height;
                Y = (Input.mousePosition.y - Screen.height / 2f) * 960 / Screen.height;
                // The kettle sits 30 units right of and 10 units above the pointer rather than
                // under it.
                kettleImagePosition = new Vector3(X + 30, Y + 10, 0);
                kettleImageTF.localPosition = kettleImagePosition;
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            // The drop zone is x 116 to 200 and y -280 to -180. A hit snaps the kettle to (110,
            // -134.5) and starts the pour. This test runs on every release, even one that grabbed
            // nothing.
            if (kettleImagePosition.x < 200f && kettleImagePosition.x > 116f && kettleImagePosition.y < -180f && kettleImagePosition.y > -280f)
            {
                isKettleOver = true;
                kettleImagePosition.x = 110f; kettleImagePosition.y = -134.5f;
                kettleImageTF.localPosition = kettleImagePosition;
                StartCoroutine("StartLevel12Game");
            }
            else
            {
                // A missed drop always returns the kettle to (110, -220), not to where it was
                // grabbed.
                kettleImagePosition = new Vector3(110f, -220, 0);
                kettleImageTF.localPosition = kettleImagePosition;
            }
        }
	}
    IEnumerator StartLevel12Game()
    {
        while(true)
        {
            if(isPause)
            {
                yield return null;
                continue;
            }
            // Lowering the rotation's z by 0.001 per frame reaches -0.1 after about 100 unpaused
            // frames.
            if (kettleImageTF.localRotation.z > -0.1f)
            {
                Quaternion kettleRotation = kettleImageTF.localRotation;
                kettleRotation.z -= 0.001f;
                kettleImageTF.localRotation = kettleRotation;
                yield return null;
            }
            // Each step shows for 1 second: the water with its animation, then the final water
            // image, then the ugly image with the new emperor sprite. isWin is set after the third
            // second.
            if (kettleImageTF.localRotation.z <= -0.1f)
            {
                //第2幕水滴
                waterImage.SetActive(true);
                waterAnim.SetBool("isWater", true);
                yield return new WaitForSeconds(1f);
                //第3幕红色水滴
                waterImage.SetActive(false);
                waterFinalImage.SetActive(true);
                yield return new WaitForSeconds(1f);
                //丑皇后

                waterFinalImage.SetActive(false);
                uglilyImage.SetActive(true);
                transform.Find("Images/EmperorImage").GetComponent<Image>().sprite = emperorImg;
                yield return new WaitForSeconds(1f);
                //游戏胜利
                isWin = true;
                yield break;
            }
        }
    }
}
