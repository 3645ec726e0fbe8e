/*
 * Runs a dress-up level on two drag items, emperor and queen; a drop opens a cloth or cap shop and
 * marks that item as buying. Each of the six purchase handlers costs one gold from the stored
 * goldNumber count, or calls GoldPlusBtn at zero, and dresses the emperor if he is buying,
 * otherwise the queen. A new cloth or cap replaces that character's previous one. Tiger cloth on
 * both ends the level: dragging and child Buttons are disabled, and the win scene follows two
 * seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 35-0
/// </summary>
public class Level35Scene : MonoBehaviour
{
    private bool isPause;
    private bool isOver;
    public DragItem35 emperor;
    public DragItem35 queen;

    public GameObject emperorMonkeyCloth, emperorTigerCloth, emperorDragonCloth;
    public GameObject emperorGreenCap, emperorRedCap, emperorPirateCap;

    public GameObject queenMonkeyCloth, queenTigerCloth, queenDragonCloth;
    public GameObject queenGreenCap, queenRedCap, queenPirateCap;

    /// <summary>
    /// Only tiger cloth sets these; monkey or dragon cloth clears them, and caps never touch them.
    /// </summary>
    bool isEmperorTiger;
    bool isQueenTiger;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        isPause = GameController.GC.isPause;
        if (isOver || isPause) return;
        // isOver is set at once, so the lock-down and coroutine start happen only once.
        if (isEmperorTiger && isQueenTiger)
        {
            isOver = true;
            emperor.stopDrag = true;
            queen.stopDrag = true;
            // Disables the Button components found under this object, so further clicks stop
            // reaching the purchase handlers.
            foreach (var item in transform.GetComponentsInChildren<Button>())
            {
                item.enabled = false;
            }
            StartCoroutine("Win");
        }
    }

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
                GameController.GC.ShowWinScene("一山不容二虎啊，看来咱们得分手！");
                yield break;
            }
        }
    }

    /// <summary>
    /// Clears buying on both characters and unlocks both drags, so the next drop decides who shops.
    /// </summary>
    public void CloseButton()
    {
        emperor.isBuying = false;
        emperor.stopDrag = false;
        queen.isBuying = false;
        queen.stopDrag = false;
    }

    public void MonkeyButton()
    {
        // The goldNumber PlayerPrefs value, defaulting to 0, gates the purchase; with no gold
        // nothing changes and GoldPlusBtn is called instead.
        if (PlayerPrefs.GetInt("goldNumber", 0) > 0)
        {
            GameController.GC.UpdateGoldText(-1);
            GameController.GC.playOnClik();
            // The emperor takes priority; when neither is buying, the purchase goes to the queen.
            if (emperor.isBuying)
            {
                // Clearing first leaves exactly one of the three cloths visible.
                ClearEmperorCloth();
                emperorMonkeyCloth.SetActive(true);
                isEmperorTiger = false;
            }
            else
            {
                ClearQueenCloth();
                queenMonkeyCloth.SetActive(true);
                isQueenTiger = false;
            }
        }
        else
        {
            GameController.GC.GoldPlusBtn();
        }
    }

    public void TigerButton()
    {
        if (PlayerPrefs.GetInt("goldNumber", 0) > 0)
        {
            GameController.GC.UpdateGoldText(-1);
            GameController.GC.playOnClik();
            if (emperor.isBuying)
            {
                ClearEmperorCloth();
                emperorTigerCloth.SetActive(true);
                isEmperorTiger = true;
            }
            else
            {
                ClearQueenCloth();
                queenTigerCloth.SetActive(true);
                isQueenTiger = true;
            }
        }
        else
        {
            GameController.GC.GoldPlusBtn();
        }

    }

    public void DragonButton()
    {
        if (PlayerPrefs.GetInt("goldNumber", 0) > 0)
        {
            GameController.GC.UpdateGoldText(-1);
            GameController.GC.playOnClik();
            if (emperor.isBuying)
            {
                ClearEmperorCloth();
                emperorDragonCloth.SetActive(true);
                isEmperorTiger = false;
            }
            else
            {
                ClearQueenCloth();
                queenDragonCloth.SetActive(true);
                isQueenTiger = false;
            }
        }
        else
        {
            GameController.GC.GoldPlusBtn();
        }

    }
    /// <summary>
    /// Caps follow the same gold and buyer rules but only swap the visible cap, without affecting
    /// the win check.
    /// </summary>
    public void GreenButton()
    {
        if (PlayerPrefs.GetInt("goldNumber", 0) > 0)
        {
            GameController.GC.UpdateGoldText(-1);
            GameController.GC.playOnClik();
            if (emperor.isBuying)
            {
                ClearEmperorCap();
                emperorGreenCap.SetActive(true);
            }
            else
            {
                ClearQueenCap();
                queenGreenCap.SetActive(true);
            }
        }
        else
        {
            GameController.GC.GoldPlusBtn();
        }

    }
    public void RedButton()
    {
        if (PlayerPrefs.GetInt("goldNumber", 0) > 0)
        {
            GameController.GC.UpdateGoldText(-1);
            GameController.GC.playOnClik();
            if (emperor.isBuying)
            {
                ClearEmperorCap();
                emperorRedCap.SetActive(true);
            }
            else
            {
                ClearQueenCap();
                queenRedCap.SetActive(true);
            }
        }
        else
        {
            GameController.GC.GoldPlusBtn();
        }
    }

    public void PirateButton()
    {
        if (PlayerPrefs.GetInt("goldNumber", 0) > 0)
        {
            GameController.GC.UpdateGoldText(-1);
            GameController.GC.playOnClik();
            if (emperor.isBuying)
            {
                ClearEmperorCap();
                emperorPirateCap.SetActive(true);
            }
            else
            {
                ClearQueenCap();
                queenPirateCap.SetActive(true);
            }
        }
        else
        {
            GameController.GC.GoldPlusBtn();
        }
    }

    /// <summary>
    /// Turns off the character's own Image along with all three cloths, so only the cloth activated
    /// next is drawn.
    /// </summary>
    void ClearEmperorCloth()
    {
        emperor.GetComponent<Image>().enabled = false;
        emperorMonkeyCloth.SetActive(false);
        emperorTigerCloth.SetActive(false);
        emperorDragonCloth.SetActive(false);
    }
    void ClearEmperorCap()
    {
        emperorGreenCap.SetActive(false);
        emperorRedCap.SetActive(false);
        emperorPirateCap.SetActive(false);
    }
    void ClearQueenCloth()
    {
        queen.GetComponent<Image>().enabled = false;
        queenMonkeyCloth.SetActive(false);
        queenTigerCloth.SetActive(false);
        queenDragonCloth.SetActive(false);
    }
    void ClearQueenCap()
    {
        queenGreenCap.SetActive(false);
        queenRedCap.SetActive(false);
        queenPirateCap.SetActive(false);
    }

    /// <summary>
    /// Plays the click sound alone, with no gold check or purchase.
    /// </summary>
    public void PlayOnClick()
    {
        GameController.GC.playOnClik();
    }

}
