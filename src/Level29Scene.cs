/*
 * Wins after the potato has been dropped five times. On each drop, Update snaps the potato back to
 * (20, -212), counts the drop and clears isDraged so the next drop counts separately. On the fifth
 * drop it locks the potato, sets isOver, shows the fart image with its animation and starts Win,
 * which shows the win screen three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level29Scene : MonoBehaviour
{
    public DragItem potato;
    private int count;
    private bool isPause;
    private bool isOver;
    public GameObject fartImage;
    void Start()
    {
    }
    void Update()
    {
        isPause = GameController.GC.isPause;
        if (isOver || isPause)
            return;
        if(potato.isDraged)
        {
            // Snapping back on every drop puts the potato in the same place for each of the five
            // drags.
            potato.transform.localPosition = new Vector3(20f, -212f, 0f);
            count++;
            if (count == 5)
            {
                potato.stopDrag = true;
                isOver = true;
                fartImage.SetActive(true);
                fartImage.GetComponent<Animator>().SetBool("isFart", true);
                StartCoroutine("Win");
            }
            // isDraged is cleared after the count check, so a single drop is counted once.
            potato.isDraged = false;
        }
    }
    IEnumerator Win()
    {
        while (true)
        {
            if (isPause)
                yield return null;
            else
            {
                yield return new WaitForSeconds(3f);
                GameController.GC.ShowWinScene("咱俩分吧，你放屁太丑了，我遭不住！");
                yield break;
            }
        }
    }
}
