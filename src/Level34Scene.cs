/*
 * Steps through a yogurt scene. Both drag items start locked, and OpenYogurt unlocks the sucker.
 * Dragging the sucker hides it and the plain yogurt, tints yogurtHaveSucker white and unlocks the
 * yogurt. Dragging the yogurt locks it and enables lidButton. WinButton starts Win once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 34-0
/// </summary>
public class Level34Scene : MonoBehaviour
{
    private bool isPause;
    private bool isOver;
    public DragItem sucker;
    public DragItem yugurt;

    public GameObject yogurtImage, yogurtHaveSucker;
    public GameObject openButtonGO, LockedImage;

    public Button lidButton;
    // Start is called before the first frame update
    void Start()
    {
        sucker.stopDrag = true;
        yugurt.stopDrag = true;
    }

    // Update is called once per frame
    void Update()
    {
        isPause = GameController.GC.isPause;
        if (isOver || isPause) return;
        // Placed before the sucker guard, because the sucker stays locked from its own drag
        // onward.
        if (yugurt.isDraged)
        {
            lidButton.enabled = true;
            yugurt.stopDrag = true;
        }
        // Skips the sucker step until OpenYogurt unlocks it, and again once that step has run.
        if (sucker.stopDrag == true) return;
        if (sucker.isDraged == true)
        {
            sucker.stopDrag = true;
            yugurt.stopDrag = false;
            sucker.gameObject.SetActive(false);
            yogurtImage.SetActive(false);
            yogurtHaveSucker.GetComponent<Image>().color = Color.white;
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
                GameController.GC.ShowWinScene("你居然舔酸奶盖，你配不上我！");
                yield break;
            }
        }
    }

    public void WinButton()
    {
        if (!isOver)
        {
            isOver = true;
            StartCoroutine("Win");
        }
    }

    public void OpenYogurt()
    {
        LockedImage.SetActive(true);
        sucker.stopDrag = false;
        openButtonGO.SetActive(false);
    }
}
