/*
 * Shows a looping three-frame z animation and wins once the z has been dropped. Awake hides the
 * second and third frames and the dream image, then starts Start25Game, which steps frame 1 → 2 →
 * 3 → 1 one second apart, with no end. Update polls dragZ, and on its first drop it locks the
 * drag, sets isOver and starts Win. Win shows the dream after one second, stops the cycle three
 * seconds later and shows the win screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level25Scene : MonoBehaviour
{
    public GameObject zImage1;
    public GameObject zImage2;
    public GameObject zImage3;
    public GameObject dreamImage;
    public DragItem dragZ;
    private bool isPause;
    private bool isOver;
    void Awake()
    {
        zImage2.SetActive(false);
        zImage3.SetActive(false);
        dreamImage.SetActive(false);
        StartCoroutine("Start25Game");
    }
    void Update()
    {
        isPause = GameController.GC.isPause;
        if (isOver || isPause)
            return;
        if (dragZ.isDraged)
        {
            dragZ.stopDrag = true;
            isOver = true;
            StartCoroutine("Win");
        }
    }
    IEnumerator Start25Game()
    {
        while (true)
        {
            if (isPause)
                yield return null;
            else
            {
                yield return new WaitForSeconds(1f);
                zImage1.SetActive(false);
                zImage2.SetActive(true);
                yield return new WaitForSeconds(1f);
                zImage2.SetActive(false);
                zImage3.SetActive(true);
                yield return new WaitForSeconds(1f);
                zImage3.SetActive(false);
                zImage1.SetActive(true);
                // One extra frame passes before the next cycle, so a full cycle takes about three
                // seconds.
                yield return null;
            }
        }
    }
    IEnumerator Win()
    {
        if (isPause)
            yield return null;
        else
        {
            yield return new WaitForSeconds(1f);
            dreamImage.SetActive(true);
            yield return new WaitForSeconds(3f);
            StopCoroutine("Start25Game");
            GameController.GC.ShowWinScene("我做梦梦到你出轨了，我们分手吧！");

        }
    }
}
