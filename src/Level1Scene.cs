using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 1关的界面逻辑
/// </summary>
public class Level1Scene : MonoBehaviour
{
	private Transform queenImageTF;

	private bool dontMove;
	private bool isWin;
	[HideInInspector]
	public bool isPause;

	private float X;
	private float Y;
	private float X1;
	private float Y1;

	private void Awake()
	{
		queenImageTF = transform.Find("Images/QueenImage");
		// Zero marks that no drag position has been stored yet, so the first move is measured from
		// the press point X.
		X1 = 0;
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		isPause = GameController.GC.isPause;
		if (isWin || isPause)
		{
			return;
		}

		if (Input.GetMouseButtonDown(0))
		{
			dontMove = false;
			X = (Input.mousePosition.x - (float)Screen.width / 2) * (960f / Screen.height);
			Y = (Input.mousePosition.y - (float)Screen.height / 2) * (960f / Screen.height);
			// Presses outside this box do not move the queen; the limits are in the same 960-high
			// units as X and Y.
			if (X < 0 || X > 210.5f || Y < -267.5f || Y > 52.5f)
			{
				dontMove = true;
			}
		}

		if (Input.GetMouseButton(0) && !dontMove)
		{
			float x = 0;
			if (X1 != 0)
			{
				x = X1;
			}
			X1 = (Input.mousePosition.x - (float)Screen.width / 2) * (960f / Screen.height);
			// Moves are applied only while the pointer is right of the press point X; left of it the
			// queen stays put.
			if (X1 > X)
			{
				Y1 = queenImageTF.localPosition.y;
				if (x == 0)
				{
					queenImageTF.localPosition = new Vector3(X1 - X + queenImageTF.localPosition.x, Y1, 0);
				}
				else
				{
					queenImageTF.localPosition = new Vector3(X1 - x + queenImageTF.localPosition.x, Y1, 0);
				}
			}
		}

		// Passing x 200 wins, and isWin stops Update so the coroutine starts only once.
		if (queenImageTF.localPosition.x > 200)
		{
			StartCoroutine("StartLevel1Game");
			isWin = true;
		}
	}

	//开始1关
	IEnumerator StartLevel1Game()
	{
		// The loop never breaks, so ShowWinScene is called again every two seconds while this
		// object stays alive.
		while (true)
		{
			if (isPause)
			{
				yield return null;
				continue;
			}
			yield return new WaitForSeconds(2f);
			GameController.GC.ShowWinScene("怎么样，是不是还挺简单的？");
			yield return null;
		}
	}
}
