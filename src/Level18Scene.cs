/*
 * Runs a level with two draggable images, a pair of scissors and the queen. Dropping the scissors
 * on the queen before she is placed starts Win, which swaps her for the bald image. Dropping the
 * queen on the target snaps her there, locks her and the scissors, and starts StartLevel18Game,
 * where the barber walks in and the haircut ends in a loss. Update turns isWin or isLose into
 * isOver and starts IsOver, which shows the matching scene after two seconds. Pause is read from
 * GameController.GC each frame, and the coroutines wait while it is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 18关的界面逻辑
/// </summary>
public class Level18Scene : MonoBehaviour
{
	private Transform queenImageTF;
	private Vector3 queenImagePosition;
	private Vector3 queenImageInitialPosition;
	private Transform scissorImageTF;
	private Vector3 scissorImagePosition;
	private Vector3 scissorImageInitialPosition;
	private Transform TonyImageTF;
	private Vector3 TonyImagePosition;
	private Vector3 targetPosition;

	private bool isOver;
	[HideInInspector]
	public bool isPause;

	private float X;
	private float Y;
	private bool isPick;
	private bool isWin;//胜利
	private bool isHairdressing;
	private bool isScissorPick;
	public GameObject hairdressingImage;
	public GameObject hairdressedImage;
	public GameObject baldImage;//秃头
	private bool isCanScissor;
	private bool isLose;

	private void Awake()
	{
		isOver = false;
		isPause = false;
		isCanScissor = true;
		queenImageTF = transform.Find("Images/QueenImage");
		queenImagePosition = queenImageTF.localPosition;
		queenImageInitialPosition = queenImagePosition;
		scissorImageTF = transform.Find("Images/ScissorImage");
		scissorImagePosition = scissorImageTF.localPosition;
		scissorImageInitialPosition = scissorImagePosition;
		targetPosition = transform.Find("Images/TargetPosition").localPosition;
		TonyImageTF = transform.Find("Images/TonyImage");
		TonyImagePosition = TonyImageTF.localPosition;
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		isPause = GameController.GC.isPause;
		if (isOver || isPause)
		{
			return;
		}

		if (isWin || isLose)
		{
			isOver = true;
			// isOver makes every later Update return at the top, so IsOver is started only once.
			StartCoroutine("IsOver");
		}

		if (Input.GetMouseButtonDown(0))
		{
			scissorImagePosition = scissorImageTF.localPosition;
			X = (Input.mousePosition.x - (float)Screen.width / 2) * (960f / Screen.height);
			Y = (Input.mousePosition.y - (float)Screen.height / 2) * (960f / Screen.height);
			// The scissor and queen sections test the same press independently, so a press inside
			// both boxes picks both, and both follow the pointer.
			if (X > scissorImagePosition.x - 27 && X < scissorImagePosition.x + 27 && Y < scissorImagePosition.y + 15 && Y > scissorImagePosition.y - 15)
			{
				isScissorPick = true;
			}
			else
			{
				isScissorPick = false;
			}
		}

		if (Input.GetMouseButton(0) && isScissorPick)
		{
			X = (Input.mousePosition.x - (float)Screen.width / 2) * (960f / Screen.height);
			Y = (Input.mousePosition.y - (float)Screen.height / 2) * (960f / Screen.height);
			scissorImagePosition = new Vector3(X, Y, 0);
			scissorImageTF.localPosition = scissorImagePosition;
		}

		if (Input.GetMouseButtonUp(0) && isScissorPick)
		{
			// The drop is tested against queenImagePosition, the queen's last dragged or snapped
			// position. It is refused once the queen reaching the target has cleared isCanScissor.
			if (isCanScissor && scissorImagePosition.x < queenImagePosition.x + 32 && scissorImagePosition.x > queenImagePosition.x - 32
				&& scissorImagePosition.y < queenImagePosition.y + 67 && scissorImagePosition.y > queenImagePosition.y - 67)
			{
				scissorImageTF.gameObject.SetActive(false);
				// When not paused, Win sets isWin before its first yield, so Update sees it on the
				// next frame.
				StartCoroutine("Win");
			}
			else
			{
				scissorImageTF.localPosition = scissorImageInitialPosition;
			}
		}

		// Once the queen is placed, her drag code is skipped; the scissors stay draggable but snap
		// back on release.
		if (isHairdressing)
		{
			return;
		}

		if (Input.GetMouseButtonDown(0))
		{
			queenImagePosition = queenImageTF.localPosition;
			X = (Input.mousePosition.x - (float)Screen.width / 2) * (960f / Screen.height);
			Y = (Input.mousePosition.y - (float)Screen.height / 2) * (960f / Screen.height);
			if (X > queenImagePosition.x - 32 && X < queenImagePosition.x + 32 && Y < queenImagePosition.y + 67 && Y > queenImagePosition.y - 67)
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
			queenImagePosition = new Vector3(X, Y, 0);
			queenImageTF.localPosition = queenImagePosition;
		}

		if (Input.GetMouseButtonUp(0))
		{
			if (queenImagePosition.x < targetPosition.x + 45 && queenImagePosition.x > targetPosition.x - 45
				&& queenImagePosition.y < targetPosition.y + 57 && queenImagePosition.y > targetPosition.y - 57)
			{
				queenImagePosition = targetPosition;
				queenImageTF.localPosition = queenImagePosition;
				isHairdressing = true;
				isCanScissor = false;
				StartCoroutine("StartLevel18Game");
			}
			else
			{
				queenImageTF.localPosition = queenImageInitialPosition;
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
			isWin = true;
			queenImageTF.gameObject.SetActive(false);
			baldImage.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// 开始18关
	/// </summary>
	/// <returns></returns>
	IEnumerator StartLevel18Game()
	{
		while (true)
		{
			if (isPause)
			{
				yield return null;
				continue;
			}
			// The barber moves one unit left per frame while x is at least 54. From 60, that takes
			// seven frames to reach 53, after which the else branch runs once and the loop ends.
			if (TonyImagePosition.x >= 54)
			{
				// Brings the barber to the front while he walks and puts him at index 1 once he
				// arrives, which changes his draw order against the other images.
				TonyImageTF.SetSiblingIndex(TonyImageTF.parent.childCount - 1);
				TonyImagePosition.x--;
				TonyImageTF.localPosition = TonyImagePosition;
			}
			else
			{
				TonyImageTF.SetSiblingIndex(1);
				queenImageTF.gameObject.SetActive(false);
				hairdressingImage.SetActive(true);
				// The haircut image stays for three seconds of scaled time, and the pause check at
				// the top is not re-run during this wait.
				yield return new WaitForSeconds(3);
				isCanScissor = false;
				hairdressingImage.SetActive(false);
				hairdressedImage.SetActive(true);
				// The finished haircut image is placed where the queen started, because the queen
				// image is now hidden.
				hairdressedImage.GetComponent<Transform>().localPosition = queenImageInitialPosition;
				isLose = true;
				break;
			}
			yield return null;
		}
	}

	IEnumerator IsOver()
	{
		// The scene change comes two seconds after the flag, while the bald or haircut image is on
		// screen.
		yield return new WaitForSeconds(2);
		if (isWin)
		{
			GameController.GC.ShowWinScene("你剪了短发就不像她了，分手吧！");
		}
		if (isLose)
		{
			GameController.GC.ShowLoseScene("哇塞，爱妃你理的发型好好看啊！");
		}
		yield break;
	}
}
