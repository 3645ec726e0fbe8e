/*
 * Counts taps on two building buttons and turns the tapped building a further 90° clockwise about
 * z each time. It ends with Win once one count is 1 and the other is 3, modulo 4. Update only
 * refreshes the shared pause flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///点击任一建筑物，都会旋转90°，游戏会记录次数。
///当两栋建筑物朝向相反时游戏成功！
/// </summary>

public class Level39Scene : MonoBehaviour
{
    //场景循环控制
    private bool isPause;
    private bool isOver;
    //挂载的建筑实例
    public Transform emperorHouseTF;
    public Transform queenHouseTF;
    //记录建筑物旋转的次数
    private int emperorCount;
    private int queenCount;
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
                GameController.GC.ShowWinScene("爱妃啊，咱们家一个朝东，一个朝西，这风水不合的！分手吧！");//成功文字
                yield break;
            }
        }
    }
#endregion
    public void EmperorHouseButton()//点击皇上建筑物函数
    {
        emperorCount++;
        emperorHouseTF.Rotate(new Vector3(0, 0, -90));
        // The turns must differ by half a turn in the 1-versus-3 phase. E.g. 5 emperor taps (5 % 4
        // = 1) and 3 queen taps give -90° against -270° and win. Counts of 0 and 2 are also half a
        // turn apart but do not match.
        if ((emperorCount % 4 == 1 && queenCount % 4 == 3) || (emperorCount % 4 == 3 && queenCount % 4 == 1))
        {
            isOver = true;
            // Disabling both buttons stops further taps, so the counts, and the win, cannot change
            // afterwards.
            emperorHouseTF.GetComponent<Button>().enabled = false;
            queenHouseTF.GetComponent<Button>().enabled = false;
            StartCoroutine("Win");
        }
    }
    public void QueenHouseButton()//点击王后建筑物函数
    {
        queenCount++;
        queenHouseTF.Rotate(new Vector3(0, 0, -90));
        if ((emperorCount % 4 == 1 && queenCount % 4 == 3) || (emperorCount % 4 == 3 && queenCount % 4 == 1))
        {
            isOver = true;
            emperorHouseTF.GetComponent<Button>().enabled = false;
            queenHouseTF.GetComponent<Button>().enabled = false;
            StartCoroutine("Win");
        }
    }
}
