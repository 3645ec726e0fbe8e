/*
 * Three button handlers pick one of three items: the book leads to a win, and the bag or the
 * perfume to a loss. Each handler starts its outcome coroutine by name and then switches off all
 * three Button components. Win shows the smile after one second and the win screen two seconds
 * later, while Lose shows the lose screen after two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level23Scene : MonoBehaviour
{
    public Button Button1;
    public Button Button2;
    public Button Button3;
    public GameObject Smile;

    public void BuyBag()
    {
        StartCoroutine("Lose");
        DisableButtons();
    }

    public void BuyPerfume()
    {
        StartCoroutine("Lose");
        DisableButtons();
    }

    public void BuyBook()
    {
        StartCoroutine("Win");
        DisableButtons();
    }

    IEnumerator Win()
    {
        while (true)
        {
            // Pause is read straight from GameController here, since this class keeps no copy of
            // it.
            if (GameController.GC.isPause)
                yield return null;
            else
            {
                yield return new WaitForSeconds(1f);
                Smile.SetActive(true);
                yield return new WaitForSeconds(2f);
                GameController.GC.ShowWinScene("你说，钱是不是被你拿去养其他女人了？");
                yield break;
            }
        }
    }

    IEnumerator Lose()
    {
        while (true)
        {
            if (GameController.GC.isPause)
                yield return null;
            else
            {
                yield return new WaitForSeconds(2f);
                GameController.GC.ShowLoseScene();
                yield break;
            }
        }
    }
    /// <summary>
    /// This sets enabled to false on the Button components themselves; their GameObjects stay
    /// active and visible.
    /// </summary>
    private void DisableButtons()
    {
        Button1.enabled = false;
        Button2.enabled = false;
        Button3.enabled = false;
    }



}
