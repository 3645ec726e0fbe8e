/*
 * Runs a level where the emperor and queen walk toward each other while a bird flies overhead.
 * Clicking the bird drops an item and clicking the emperor's ring box opens it. Dragging a
 * Level14Item into the open box before the two meet wins; otherwise their meeting loses.
 * Level14Item drags through the EventSystem handlers and writes isShit and shitTF into the scene
 * it finds by name. StartLevel14Game moves everything and decides the outcome.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class Level14Item : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// World position at the start of the drag, restored when the drop misses.
    /// </summary>
    public Vector3 initialPosition;
    Level14Scene level14;

    private void Awake()
    {
        // The scene is looked up by its instantiated name, so an object named
        // "Level14Scene(Clone)" must exist when this item wakes.
        level14 = GameObject.Find("Level14Scene(Clone)").GetComponent<Level14Scene>();
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        initialPosition = transform.position;
    }
    public void OnDrag(PointerEventData eventData)
    {
        
        // Pointer pixel coordinates are written straight into the world position. Dragging stops
        // once any item has been placed.
        if(!level14.isShit)
            transform.position = Input.mousePosition;
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        if (level14.isShit) return;
        // A drop is accepted only after the ring box is open and within 30 units of RingBoxImage
        // on both axes. The item then snaps to the box, and the scene tracks it as shitTF.
        if (level14.isShowing)
        {
            if(transform.position.x < GameObject.Find("RingBoxImage").GetComponent<Transform>().position.x + 30)
            {
                if(transform.position.x > GameObject.Find("RingBoxImage").GetComponent<Transform>().position.x - 30)
                {
                    if(transform.position.y < GameObject.Find("RingBoxImage").GetComponent<Transform>().position.y + 30)
                    {
                        if(transform.position.y > GameObject.Find("RingBoxImage").GetComponent<Transform>().position.y - 30)
                        {
                            transform.position = GameObject.Find("RingBoxImage").GetComponent<Transform>().position;
                            level14.isShit = true;
                            level14.shitTF = GetComponent<Transform>();
                            return;
                        }
                    }
                }
            }
        }
        transform.position = initialPosition;
    }
}

public class Level14Scene : MonoBehaviour {

    public GameObject shitImage;
    Transform emperorImageTF, queenImageTF, ringBoxTF, birdTF;
    public Transform shitTF;
    GameObject ringBoxShowing;
    Vector3 emperorPosition, queenPosition, birdPosition;

    bool isOver;
    public bool isPause, isShit, isShowing;

    float X, Y;

    private void Awake()
    {
        isOver = false;
        isPause = false;
        isShit = false;
        emperorImageTF = transform.Find("Images/EmperorImage");
        emperorPosition = emperorImageTF.localPosition;
        queenImageTF = transform.Find("Images/QueenImage");
        queenPosition = queenImageTF.localPosition;
        ringBoxTF = transform.Find("Images/EmperorImage/RingBoxImage");
        ringBoxShowing = transform.Find("Images/EmperorImage/RingBoxShowingImage").gameObject;
        birdTF = transform.Find("Images/BirdImage");
        birdPosition = birdTF.localPosition;
    }
    void Start () {
        StartCoroutine("StartLevel14Game");
	}
	void Update () {
        isPause = GameController.GC.isPause;
        if (isPause || isOver)
            return;

        if(isShit)
        {
            // Keeps the ring hidden once an item has replaced it, and no further clicks are
            // handled.
            transform.Find("Images/EmperorImage/RingBoxShowingImage/RingImage").gameObject.SetActive(false);
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            X = (Input.mousePosition.x - Screen.width / 2f) * 960 / Screen.height;
            Y = (Input.mousePosition.y - Screen.height / 2f) * 960 / Screen.height;

            
            //如果点击的是小鸟
            if (X > birdPosition.x - 41 && X < birdPosition.x + 41 && Y < birdPosition.y + 29 && Y > birdPosition.y - 29)
                StartCoroutine("StartShitting");

            // The ring box is a child of EmperorImage, so subtracting the emperor's position puts
            // the click in the same space as the box's localPosition.
            X -= emperorPosition.x;
            Y -= emperorPosition.y;
            //如果点击的是盒子
            if(X > ringBoxTF.localPosition.x - 19)
                if (X < ringBoxTF.localPosition.x + 19)
                    if (Y < ringBoxTF.localPosition.y + 19)
                        if (Y > ringBoxTF.localPosition.y - 19)
                        {
                            ringBoxShowing.SetActive(true);
                            isShowing = true;
                        }
        }
	}
    IEnumerator StartLevel14Game()
    {
        while(true)
        {
            if (isPause)
            {
                yield return null;
                continue;
            }
            // The bird moves 2 units per frame and wraps from 400 back to -400.
            birdPosition.x += 2f;
            if (birdPosition.x >= 400f)
                birdPosition.x = -400f;
            birdTF.localPosition = birdPosition;

            // The gap between the two closes by 0.4 units per unpaused frame.
            emperorPosition.x += 0.2f;
            queenPosition.x -= 0.2f;
            emperorImageTF.localPosition = emperorPosition;
            queenImageTF.localPosition = queenPosition;

            if (isShit)
            {
                // A placed item is held 20 units above the open box, so it travels with the
                // emperor.
                Vector3 shitPosition = ringBoxShowing.transform.position;
                shitPosition.y += 20;
                shitTF.position = shitPosition;
            }
            //如果输了或者赢了结束游戏
            if (queenPosition.x - emperorPosition.x < 100)
            {
                ringBoxShowing.SetActive(true);
                if (isShit)
                    GameController.GC.ShowWinScene("皇上。。。这大礼臣妾不敢收啊！");
                else
                    GameController.GC.ShowLoseScene();
                isOver = true;
                yield break;
            }
            yield return null;
        }
    }
    IEnumerator StartShitting()
    {
        GameObject shitGO = Instantiate(shitImage, transform.Find("Images/ShitImageParent"));
        Vector3 shitPosition = shitGO.GetComponent<Transform>().localPosition;
        // The item starts 30 units below the bird's position at the time of the click. It falls 2
        // units per frame until its local y reaches -300, and stays there.
        shitPosition.x = birdPosition.x;
        shitPosition.y = birdPosition.y - 30;
        while (shitGO.GetComponent<Transform>().localPosition.y > -300f)
        {
            if (isPause)
            {
                yield return null;
                continue;
            }
            shitPosition.y -= 2f;
            shitGO.GetComponent<Transform>().localPosition = shitPosition;
            yield return null;
        }
        yield break;
    }
}
