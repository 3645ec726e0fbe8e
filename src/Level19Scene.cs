/*
 * Runs a level with a book hidden under a quilt and a phone, and either can be dragged onto the
 * emperor. The first press on the book's spot reveals it by swapping the quilt images, and later
 * presses pick it up. Dropping the book beside the emperor hides it and starts Win; dropping the
 * phone there pins it to him and starts Lose. Each coroutine plays timed steps and then shows its
 * scene. The flag set beside each coroutine makes Update set isOver and ignore further input, and
 * pause comes from GameController.GC each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 19关的界面逻辑
/// </summary>
public class Level19Scene : MonoBehaviour
{
	private Transform phoneImageTF;
	private Vector3 phoneImagePosition;
	private Vector3 phoneImageInitialPosition;
	private Transform bookImageTF;
	private Vector3 bookImagePosition;
	private Vector3 bookImageInitialPosition;
	private Vector3 emperorPosition;

	private bool isOver;
	[HideInInspector]
	public bool isPause;

	private float X;
	private float Y;
	private bool isPick;
	private bool isWin;
	public Sprite phoneImage1;
	public Sprite phoneImage2;
	private bool isLose;
	private bool isBookShowing;
	private bool isBookPick;
	private GameObject bookShowImage;

	private void Awake()
	{
		isOver = false;
		isPause = false;
		phoneImageTF = transform.Find("Images/PhoneImage");
		phoneImagePosition = phoneImageTF.localPosition;
		phoneImageInitialPosition = phoneImageTF.localPosition;
		bookImageTF = transform.Find("Images/BookImage").transform;
		bookImagePosition = bookImageTF.localPosition;
		bookImageInitialPosition = bookImageTF.localPosition;
		bookShowImage = transform.Find("Images/BookShowImage").gameObject;
		emperorPosition = transform.Find("Images/Emperor").localPosition;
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

		// After a win or loss, input is blocked from the following frame on, while the coroutines
		// keep running their delays.
		if (isWin || isLose)
		{
			isOver = true;
			return;
		}

		if (Input.GetMouseButtonDown(0))
		{
			bookImagePosition = bookImageTF.localPosition;
			X = (Input.mousePosition.x - (float)Screen.width / 2) * (960f / Screen.height);
			Y = (Input.mousePosition.y - (float)Screen.height / 2) * (960f / Screen.height);
			// The pick test comes before the reveal test, so the press that uncovers the book does
			// not also start dragging it.
			if (isBookShowing && X > bookImagePosition.x - 44 && X < bookImagePosition.x + 44 && Y < bookImagePosition.y + 27 && Y > bookImagePosition.y - 27)
			{
				isBookPick = true;
			}
			else
			{
				isBookPick = false;
			}
			if(!isBookShowing && X > bookImagePosition.x - 44 && X < bookImagePosition.x + 44 && Y < bookImagePosition.y + 27 && Y > bookImagePosition.y - 27)
			{
				isBookShowing = true;
				transform.Find("Images/QuiltShowImage").gameObject.SetActive(true);
				transform.Find("Images/QuiltImage").gameObject.SetActive(false);
			}
		}

		if (Input.GetMouseButton(0) && isBookPick)
		{
			X = (Input.mousePosition.x - (float)Screen.width / 2) * (960f / Screen.height);
			Y = (Input.mousePosition.y - (float)Screen.height / 2) * (960f / Screen.height);
			bookImagePosition = new Vector3(X, Y, 0);
			bookImageTF.localPosition = bookImagePosition;
		}

		if (Input.GetMouseButtonUp(0))
		{
			// The drop zone lies left of the emperor: up to 100 units left, 30 below and 70 above
			// his position. It is checked on every release; an undragged book is tested where it
			// sat at the press.
			if (bookImagePosition.x < emperorPosition.x && bookImagePosition.x > emperorPosition.x - 100
				&& bookImagePosition.y < emperorPosition.y + 70 && bookImagePosition.y > emperorPosition.y - 30)
			{
				bookImageTF.gameObject.SetActive(false);
				bookShowImage.SetActive(true);
				StartCoroutine("Win");
				isWin = true;
			}
			else
			{
				bookImageTF.localPosition =bookImageInitialPosition;
			}
			isBookPick = false;
		}

		if (Input.GetMouseButtonDown(0))
		{
			phoneImagePosition = phoneImageTF.localPosition;
			X = (Input.mousePosition.x - (float)Screen.width / 2) * (960f / Screen.height);
			Y = (Input.mousePosition.y - (float)Screen.height / 2) * (960f / Screen.height);
			if (X > phoneImagePosition.x - 20 && X < phoneImagePosition.x + 20 && Y < phoneImagePosition.y + 25 && Y > phoneImagePosition.y - 25)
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
			phoneImagePosition = new Vector3(X, Y, 0);
			phoneImageTF.localPosition = phoneImagePosition;
		}

		if (Input.GetMouseButtonUp(0))
		{
			if (phoneImagePosition.x < emperorPosition.x && phoneImagePosition.x > emperorPosition.x - 100
				&& phoneImagePosition.y < emperorPosition.y + 70 && phoneImagePosition.y > emperorPosition.y - 30)
			{
				// The phone is snapped to the emperor's exact position and given the first sprite.
				// Lose later moves it back and swaps in the second sprite.
				phoneImagePosition = emperorPosition;
				phoneImageTF.localPosition = phoneImagePosition;
				phoneImageTF.GetComponent<Image>().sprite = phoneImage1;
				StartCoroutine("Lose");
				isLose = true;
			}
			else
			{
				phoneImageTF.localPosition = phoneImageInitialPosition;
			}
			// Clearing isPick on release stops the phone from following a later hold until it is
			// pressed again.
			isPick = false;
		}
	}

	IEnumerator Lose()
	{
		while (true)
		{
			if (isPause)
			{
				yield return null;
				continue;
			}
			// Lose's steps take six seconds of scaled time: 3 before the talk text, 0.5 before the
			// phone returns, 0.5 before the lose image and 2 before the lose scene.
			yield return new WaitForSeconds(3);
			transform.Find("Images/TalkText").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			phoneImageTF.localPosition = phoneImageInitialPosition;
			phoneImageTF.GetComponent<Image>().sprite = phoneImage2;
			yield return new WaitForSeconds(0.5f);
			transform.Find("Images/LoseImage").gameObject.SetActive(true);
			yield return new WaitForSeconds(2f);
			GameController.GC.ShowLoseScene("皇上和半月皇后关灯生皇子咯~");
			break;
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
			// Win waits 3 seconds before the talk text and 3 more before the win scene. Pause is
			// checked only before the waits begin.
			yield return new WaitForSeconds(3);
			transform.Find("Images/TalkText").gameObject.SetActive(true);
			yield return new WaitForSeconds(3);
			GameController.GC.ShowWinScene("皇上你什么情况啊皇上？！");
			break;
		}
	}
}
