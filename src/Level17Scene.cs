/*
 * Runs a level in which the player drags the emperor's shadow onto the queen's moving shadow.
 * Start launches StartLevel17Game, which sways both shadows by 0.1 units a frame; it stops moving
 * the emperor's shadow while that shadow is held or trampling. Update picks the emperor's shadow
 * on a press inside a 112 by 170 box and drags it. On release over the queen's shadow, Update sets
 * isTrampling and starts Win, whose isWin flag Update then turns into the win scene; otherwise the
 * shadow returns to its start. Pause comes from GameController.GC each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 17关的界面逻辑
/// </summary>
public class Level17Scene : MonoBehaviour
{
	private Transform emperorShadowImageTF;
	private Vector3 emperorShadowImagePosition;
	private Vector3 emperorShadowImageInitialPosition;
	private Transform queenShadowImageTF;
	private Vector3 queenShadowImagePosition;

	private bool isOver;
	[HideInInspector]
	public bool isPause;

	private float X;
	private float Y;
	private bool isPick;
	private bool isWin;

	private bool isQueenFoward;
	private bool isEmperorForward;
	private bool isTrampling;//是否踩到皇后的影子

	private void Awake()
	{
		isOver = false;
		isPause = false;
		emperorShadowImageTF = transform.Find("Images/EmperorShadowImage");
		emperorShadowImagePosition = emperorShadowImageTF.localPosition;
		emperorShadowImageInitialPosition = emperorShadowImageTF.localPosition;
		queenShadowImageTF = transform.Find("Images/QueenShadowImage");
		queenShadowImagePosition = queenShadowImageTF.localPosition;
	}

	// Use this for initialization
	void Start()
	{
		StartCoroutine("StartLevel17Game");
	}

	// Update is called once per frame
	void Update()
	{
		isPause = GameController.GC.isPause;
		if (isOver || isPause)
		{
			return;
		}

		if (isWin)
		{
			isOver = true;
			GameController.GC.ShowWinScene("你踩到我的影子了！分手！");
		}

		if (isTrampling)
		{
			// While trampling, the emperor's shadow is snapped to the queen's every frame so it
			// rides along with her sway, and input is ignored. The win check above still runs
			// first.
			emperorShadowImageTF.localPosition = queenShadowImageTF.localPosition;
			return;
		}

		if (Input.GetMouseButtonDown(0))
		{
			emperorShadowImagePosition = emperorShadowImageTF.localPosition;
			X = (Input.mousePosition.x - (float)Screen.width / 2) * (960f / Screen.height);
			Y = (Input.mousePosition.y - (float)Screen.height / 2) * (960f / Screen.height);
			if (X > emperorShadowImagePosition.x - 56 && X < emperorShadowImagePosition.x + 56 && Y < emperorShadowImagePosition.y + 85 && Y > emperorShadowImagePosition.y - 85)
			{
				isPick = true;
			}
			else
			{
				isPick = false;
			}
		}

		if (Input.GetMouseButton(0) && isPick)
		{
			X = (Input.mousePosition.x - (float)Screen.width / 2) * (960f / Screen.height);
			Y = (Input.mousePosition.y - (float)Screen.height / 2) * (960f / Screen.height);
			emperorShadowImagePosition = new Vector3(X, Y, 0);
			emperorShadowImageTF.localPosition = emperorShadowImagePosition;
		}

		if (Input.GetMouseButtonUp(0))
		{
			// A drop counts when it lands within 70 units sideways and 25 units vertically of the
			// queen's shadow, whose position field the coroutine keeps current.
			if (emperorShadowImagePosition.x < queenShadowImagePosition.x + 70 && emperorShadowImagePosition.x > queenShadowImagePosition.x - 70
				&& emperorShadowImagePosition.y < queenShadowImagePosition.y + 25 && emperorShadowImagePosition.y > queenShadowImagePosition.y - 25)
			{
				isTrampling = true;
				StartCoroutine("Win");
			}
			else
			{
				// isPick is not cleared here, so the coroutine keeps skipping the emperor's sway
				// until a later press misses the shadow. That press re-reads the transform, so the
				// sway resumes from the start position.
				emperorShadowImageTF.localPosition = emperorShadowImageInitialPosition;
			}
		}
	}

	IEnumerator Win()
	{
		while (true)
		{
			if (isPause)
			{
				yield return null;
				continue;
			}
			yield return new WaitForSeconds(2f);
			isWin = true;
			break;
		}
	}

	/// <summary>
	/// 开始17关
	/// </summary>
	/// <returns></returns>
	IEnumerator StartLevel17Game()
	{
		while (true)
		{
			if (isPause)
			{
				yield return null;
				continue;
			}
			// The queen's shadow swings between x -160 and -150. Starting at -155 with the flag
			// false, it drops 0.1 a frame for about 50 frames to -160, then climbs back to -150.
			if (queenShadowImagePosition.x >= -150)
			{
				isQueenFoward = false;
			}
			if (queenShadowImagePosition.x <= -160)
			{
				isQueenFoward = true;
			}
			if (isQueenFoward)
			{
				queenShadowImagePosition.x+=0.1f;
			}
			else
			{
				queenShadowImagePosition.x-=0.1f;
			}
			queenShadowImageTF.localPosition = queenShadowImagePosition;

			if (isTrampling || isPick)
			{
				yield return null;
				continue;
			}
			else
			{
				// Same sway for the emperor's shadow between 130 and 140. It is skipped while the
				// shadow is held or trampling, so the drag and the snap in Update are not
				// overwritten.
				if (emperorShadowImagePosition.x >= 140)
				{
					isEmperorForward = false;
				}
				if (emperorShadowImagePosition.x <= 130)
				{
					isEmperorForward = true;
				}
				if (isEmperorForward)
				{
					emperorShadowImagePosition.x+=0.1f;
				}
				else
				{
					emperorShadowImagePosition.x-=0.1f;
				}
				emperorShadowImageTF.localPosition = emperorShadowImagePosition;
			}
			yield return null;
		}
	}
}
