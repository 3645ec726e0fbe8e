/*
 * Has no input of its own: WinButton starts Win once, and Win waits out any pause frame by frame,
 * then shows the win scene with no further delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 33-0
/// </summary>
public class Level33Scene : MonoBehaviour
{
    private bool isPause;
    private bool isOver;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        isPause = GameController.GC.isPause;
        if (isOver || isPause) return;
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
                GameController.GC.ShowWinScene("我们分手吧皇上，你妈妈刚才说我屁股小生不了男孩……");
                yield break;
            }
        }
    }

    public void WinButton()
    {
        // Stops repeated presses from starting the coroutine again.
        if (!isOver)
        {
            isOver = true;
            StartCoroutine("Win");
        }
    }
}
