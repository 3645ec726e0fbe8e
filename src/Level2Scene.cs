/*
 * Runs a race level: both figures drift right by 0.5 per unpaused frame, and each mouse click
 * pushes the emperor 5 further. Awake finds the two figures under Images and caches their
 * positions. The coroutine adds to those cached vectors and writes them to the transforms, so a
 * click changes only the stored position and shows on the coroutine's next step. When the emperor
 * reaches x = 300 the level ends, with a win if the queen is still below x = 100 and a loss
 * otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level2Scene : MonoBehaviour {

    private Transform queenImageTF;
    private Transform emperorImageTF;

    private Vector3 queenPosition;
    private Vector3 emperorPosition;


    private bool isOver;
    public bool isPause;

    // Use this for initialization
    void Awake()
    {
        isOver = false;
        isPause = false;
        queenImageTF = transform.Find("Images/QueenImage");
        emperorImageTF = transform.Find("Images/EmperorImage");
        queenPosition = queenImageTF.localPosition;
        emperorPosition = emperorImageTF.localPosition;
    }

    void Start()
    {
        StartCoroutine("StartLevel2Game");
    }

    // Update is called once per frame
    void Update()
    {
        isPause = GameController.GC.isPause;
        if (isOver || isPause)
            return;
        if (emperorPosition.x >= 300f)
        {
            isOver = true;
            StopCoroutine("StartLevel2Game");
            // Take both figures starting at x = 0. With 50 clicks adding 250, the emperor needs
            // 100 frames at 0.5 to reach 300, leaving the queen at 50, which is a win. With no
            // clicks both reach 300 together, which is a loss.
            if (queenPosition.x < 100f)
                GameController.GC.ShowWinScene("不帮哀家拎东西就算了，还丢下哀家自己走了！");
            else
                GameController.GC.ShowLoseScene();
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            // Only the cached vector changes here; the transform moves when StartLevel2Game next
            // writes it.
            emperorPosition.x += 5f;
        }
    }


    IEnumerator StartLevel2Game()
    {
        while (true)
        {
            if (isPause)
                yield return null;
            else
            {
                queenPosition.x += 0.5f;
                emperorPosition.x += 0.5f;
                queenImageTF.localPosition = queenPosition;
                emperorImageTF.localPosition = emperorPosition;
                yield return null;
            }
        }
    }
}
