/*
 * Ends the level as a win once the lip print has been dropped. Update polls its DragItem, and the
 * first time isDraged is true it stops further dragging, starts the delayed Win coroutine and sets
 * isOver so this branch runs once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level22Scene : MonoBehaviour {

    private bool isOver;
    public bool isPause;

    private bool isDraged;
    
    public GameObject lipPrintImage;
    
    // Use this for initialization
    void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        isPause = GameController.GC.isPause;
        if (isOver || isPause)
            return;

        isDraged = lipPrintImage.GetComponent<DragItem>().isDraged;

        if (isDraged)
        {
            lipPrintImage.GetComponent<DragItem>().stopDrag = true;
            StartCoroutine("Win");
            isOver = true;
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
                // isPause is tested only before this one-second wait begins.
                yield return new WaitForSeconds(1f);
                GameController.GC.ShowWinScene("给我老实交代，这个唇印是谁的！");
                yield break;
            }
        }
    }
}
