/*
 * Wins three seconds after the book is first dropped. Update polls bookImage's DragItem, locks it,
 * sets isOver so the branch fires once, and starts Win.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level26Scene : MonoBehaviour
{
    public DragItem bookImage;
    private bool isPause;
    private bool isOver;
    void Awake()
    {
        
    }
    void Update()
    {
        isPause = GameController.GC.isPause;
        if (isOver || isPause)
            return;
        if(bookImage.isDraged)
        {
            bookImage.stopDrag = true;
            isOver = true;
            StartCoroutine("Win");
        }
    }
    IEnumerator Win()
    {
        if (isPause)
            yield return null;
        else
        {
            yield return new WaitForSeconds(3f);
            GameController.GC.ShowWinScene("最近我要好好学习，分手吧，皇上！");
        }
    }
}
