/*
 * Runs a puzzle in which the player drags a hidden "6" label onto an input box three times and
 * then sends it. Update maps the pointer into local units, picks the label on a press within 25
 * units of it, and moves it while the button is held. On release, the label either appends a 6 to
 * playerText or goes back to its start. SendMessage, once the count is 3, shows the emperor image
 * and starts Win, and Update turns the isWin flag that Win sets into the win scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 16关的界面逻辑
/// </summary>
public class Level16Scene : MonoBehaviour
{
	private Transform emperorImageTF;
	private Transform sixTextTF;
	private Vector3 sixTextPosition;
	private Vector3 sixTextInitialPosition;
	private Vector3 inputBoxPosition;
	private Text playerText;

	private bool isOver;
	[HideInInspector]
	public bool isPause;

	private float X;
	private float Y;
	private bool isPick;
	private bool isWin;

	private int count;

	private void Awake()
	{
		isOver = false;
		isPause = false;
		emperorImageTF = transform.Find("Images/EmperorImage");
		sixTextTF = transform.Find("SixText");
		sixTextPosition = sixTextTF.localPosition;
		sixTextInitialPosition = sixTextPosition;
		sixTextTF.gameObject.SetActive(false);
		inputBoxPosition = transform.Find("Images/BottomImage").localPosition;
		playerText = transform.Find("PlayerText").GetComponent<Text>();
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		// The pause flag is copied from GameController.GC every frame, and the coroutine reads
		// this copy.
		isPause = GameController.GC.isPause;
		if (isOver || isPause)
		{
			return;
		}

		if (isWin)
		{
			isOver = true;
			GameController.GC.ShowWinScene("分手！分手！分手！");
		}

		// This check comes after the win check, so the flag set by Win still reaches ShowWinScene
		// once input is locked at three sixes.
		if (count == 3)
		{
			return;
		}

		if (Input.GetMouseButtonDown(0))
		{
			sixTextPosition = sixTextTF.localPosition;
			// Maps pixels to units in which the screen height is 960, with the centre as origin.
			// On a 1920 by 1080 screen, a press at (1440, 540) gives X = 480 * 960 / 1080 ≈ 426.7
			// and Y = 0.
			X = (Input.mousePosition.x - (float)Screen.width / 2) * (960f / Screen.height);
			Y = (Input.mousePosition.y - (float)Screen.height / 2) * (960f / Screen.height);

			if (X > sixTextPosition.x - 25 && X < sixTextPosition.x + 25 && Y < sixTextPosition.y + 25 && Y > sixTextPosition.y - 25)
			{
				isPick = true;
				sixTextTF.gameObject.SetActive(true);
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
			sixTextPosition = new Vector3(X, Y, 0);
			sixTextTF.localPosition = sixTextPosition;
		}

		if (Input.GetMouseButtonUp(0))
		{
			// The drop zone runs from 200 units left to 100 units right of the box, and 50 units
			// up or down.
			if (sixTextPosition.x < inputBoxPosition.x + 100 && sixTextPosition.x > inputBoxPosition.x - 200
				&& sixTextPosition.y < inputBoxPosition.y + 50 && sixTextPosition.y > inputBoxPosition.y - 50)
			{
				if (count < 3)
				{
					count++;
					// Adding the int 6 to a string appends the character 6, so three drops leave
					// three trailing sixes.
					playerText.text = playerText.text + 6;
					sixTextTF.localPosition = sixTextInitialPosition;
					sixTextTF.gameObject.SetActive(false);
				}
			}
			else
			{
				sixTextTF.localPosition = sixTextInitialPosition;
				sixTextTF.gameObject.SetActive(false);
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
			yield return new WaitForSeconds(1);
			isWin = true;
			break;
		}
	}

	//发送消息
	public void SendMessage()
	{
		if (count == 3)
		{
			emperorImageTF.gameObject.SetActive(true);
			playerText.text = string.Empty;
			StartCoroutine("Win");
		}
		GameController.GC.playOnClik();
	}
}
