/*
 * Runs a blood-type choice puzzle. Each frame Update reads the shared pause flag. It then ends the
 * level with a win once isEmperorB and isQueenB are both set, or with a loss once emperor.isPiss
 * and queen.isPiss are both set. The four Blood handlers write a letter to the side that
 * emperor.isBuying selects, then CloseButton clears isBuying and stopDrag on both DragItem37
 * objects. Ending sets stopDrag on both, disables the child Buttons found, and starts a coroutine
 * that waits out any pause before asking GameController.GC for the result screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level37Scene : MonoBehaviour
{
    //场景循环控制
    private bool isPause;
    /// <summary>
    /// isOver latches at the first result, so later frames stop checking and the end coroutine is
    /// not started again.
    /// </summary>
    private bool isOver;

    //挂载的Panel子物体
    public DragItem37 emperor;
    public DragItem37 queen;

    //标记皇上和王后有没有被拖动
    public bool isEmperorDraged;
    public bool isQueenDraged;
    //血型文本
    public Text EmperorBloodText;
    public Text QueenBloodText;
    //标记皇上和王后是不是B型血
    public bool isEmperorB;
    public bool isQueenB;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //控制的暂停
        isPause = GameController.GC.isPause;
        if (isOver || isPause)
        {
            return;
        }
        //都是B型血，则游戏成功
        if(isEmperorB&&isQueenB)
        {
            isOver = true;
            //关闭滑动事件
            emperor.stopDrag = true;
            queen.stopDrag = true;
            //关闭按钮事件
            Button[] buttons = transform.GetComponentsInChildren<Button>();
            foreach(var item in buttons)
            {
                item.enabled = false;
            }
            StartCoroutine("Win");
        }
        //都无法生育则游戏失败
        if (emperor.isPiss && queen.isPiss)
        {
            isOver = true;
            //关闭滑动事件
            emperor.stopDrag = true;
            queen.stopDrag = true;
            //关闭按钮事件
            Button[] buttons = transform.GetComponentsInChildren<Button>();
            foreach (var item in buttons)
            {
                item.enabled = false;
            }
            StartCoroutine("Lose");
        }
    }
    public void BloodA()
    {
        // emperor.isBuying picks the target. When it is true the emperor gets the letter;
        // otherwise the queen gets it, whatever queen.isBuying holds. E.g. with emperor.isBuying
        // false, BloodA sets QueenBloodText to "A" and clears isQueenB.
        if (emperor.isBuying)
        {
            EmperorBloodText.text = "A";
            emperor.isBlood = true;
            isEmperorB = false;
        }
        else
        {
            QueenBloodText.text = "A";
            queen.isBlood = true;
            isQueenB = false;
        }
        // CloseButton clears both isBuying flags, so the emperor must be marked again before the
        // next pick goes to him.
        CloseButton();
    }
    public void BloodB()
    {
        if (emperor.isBuying)
        {
            EmperorBloodText.text = "B";
            emperor.isBlood = true;
            // Only BloodB sets the isEmperorB and isQueenB flags; picking A, C or D clears them.
            isEmperorB = true;
        }
        else
        {
            QueenBloodText.text = "B";
            queen.isBlood = true;
            isQueenB = true;
        }
        CloseButton();
    }
    public void BloodC()
    {
        if (emperor.isBuying)
        {
            EmperorBloodText.text = "C";
            emperor.isBlood = true;
            isEmperorB = false;
        }
        else
        {
            QueenBloodText.text = "C";
            queen.isBlood = true;
            isQueenB = false;
        }
        CloseButton();
    }
    public void BloodD()
    {
        if (emperor.isBuying)
        {
            EmperorBloodText.text = "D";
            emperor.isBlood = true;
            isEmperorB = false;
        }
        else
        {
            QueenBloodText.text = "D";
            queen.isBlood = true;
            isQueenB = false;
        }
        CloseButton();
    }
#region 游戏失败或成功时全屏文字协程
    IEnumerator Win()
    {
        while (true)
        {
            // A paused frame yields and loops back, so the win screen appears on the first
            // unpaused frame.
            if (isPause)
            {
                yield return null;
            }
            else
            {
                GameController.GC.ShowWinScene("你是B型血，我也是B型血，咱们生的娃岂不是2B？分手吧！");//成功文字
                yield break;
            }
        }
    }

    IEnumerator Lose()
    {
        while (true)
        {
            if (isPause)
            {
                yield return null;
            }
            else
            {
                GameController.GC.ShowLoseScene("你们尿路都好着呢，赶紧生娃去吧！"); //失败文字
                yield break;
            }
        }
    }
    #endregion
    public void CloseButton()//关闭按钮函数
    {
        // Clears stopDrag and isBuying on both figures so neither stays selected after a pick.
        emperor.stopDrag = false;
        emperor.isBuying = false;
        queen.stopDrag = false;
        queen.isBuying = false;
        PlayOnClick();
    }
    public void PlayOnClick()
    {
        GameController.GC.playOnClik();
    }
}
