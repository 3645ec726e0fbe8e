/*
 * Times a chat. Update adds unpaused frame time and ends with Win once 15 s pass after the last
 * reply. In each of the first three rounds, either button shows the next queen message, hides its
 * own buttons, stores the chosen reply and restarts the timer. Either round-four button stores its
 * reply and calls LoseGame, which ends with Lose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 皇上与王后聊天，每次回复后重新计时
/// 若15秒内未回复，游戏成功
/// 回答完最后一个问题，玩家输。
/// </summary>
public class Level40Scene : MonoBehaviour
{
    //场景循环控制
    private bool isPause;
    private bool isOver;

    //计时
    float time;
    //选择的几个按钮
    public GameObject Buttons1;
    public GameObject Buttons2;
    public GameObject Buttons3;
    public GameObject Buttons4;

    //选择的文本
    public Text text1;
    public Text text2;
    public Text text3;
    public Text text4;

    //接下来要显示的对话框
    public GameObject queenTalk2;
    public GameObject queenTalk3;
    public GameObject queenTalk4;
    // Use this for initialization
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
        //计时
        time += Time.deltaTime;
        // isOver is set in the same frame, so Win starts only once.
        if (time > 15f)
        {
            isOver = true;
            StartCoroutine("Win");
        }
    }
#region 游戏失败或成功时全屏文字协程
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
                GameController.GC.ShowWinScene("你打字速度这么慢，怎么配得上我，分手！");//成功文字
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
                GameController.GC.ShowLoseScene("我就知道你最爱我了");//失败文字
                yield break;
            }
        }
    }
#endregion 
#region 选择文字时的逻辑
    public void Button1A()
    {
        queenTalk2.SetActive(true);
        Buttons1.SetActive(false);
        // Zeroing time gives the player a fresh 15 s for the next question.
        time = 0;
        text1.text = "没呢";
        GameController.GC.playOnClik();
    }
    public void Button1B()
    {
        queenTalk2.SetActive(true);
        Buttons1.SetActive(false);
        time = 0;
        text1.text = "起了";
        GameController.GC.playOnClik();
    }
    public void Button2A()
    {
        queenTalk3.SetActive(true);
        Buttons2.SetActive(false);
        time = 0;
        text2.text = "玩撸啊撸";
        GameController.GC.playOnClik();
    }
    public void Button2B()
    {
        queenTalk3.SetActive(true);
        Buttons2.SetActive(false);
        time = 0;
        text2.text = "在想你";
        GameController.GC.playOnClik();
    }
    public void Button3A()
    {
        queenTalk4.SetActive(true);
        Buttons3.SetActive(false);
        time = 0;
        text3.text = "华妃";
        GameController.GC.playOnClik();
    }
    public void Button3B()
    {
        queenTalk4.SetActive(true);
        Buttons3.SetActive(false);
        time = 0;
        text3.text = "谁啊，我听不懂";
        GameController.GC.playOnClik();
    }
    public void Button4A()
    {
        Buttons4.SetActive(false);
        // time was just set to 0, so LoseGame always takes its Lose branch here.
        time = 0;
        text4.text = "当然是你啊";
        // LoseGame sets isOver, so the timer can no longer start Win afterwards.
        LoseGame();
        GameController.GC.playOnClik();
    }
    public void Button4B()
    {
        Buttons4.SetActive(false);
        time = 0;
        text4.text = "当然是她啊";
        LoseGame();
        GameController.GC.playOnClik();
    }
    private void LoseGame()
    {
        // This check keeps Lose from starting once the timer has already passed 15 s.
        if (time < 15f)
        {
            isOver = true;
            StartCoroutine("Lose");
        }
    }
#endregion
    /// <summary>
    /// Makes the same sound call that the reply handlers make directly.
    /// </summary>
    public void PlayOnClick()//音效触发函数
    {
        GameController.GC.playOnClik();
    }
}
