/*
 * Runs a dish-washing level in which the player drags a duster over six blots, and the outcome
 * depends on the order they are wiped. Awake caches the duster and the six blot positions. Update
 * picks the duster on a press within 59 by 63 units of it and moves it to the pointer while held.
 * Each frame it deactivates any still-active blot whose box contains the duster's centre and
 * records that blot's number. After the sixth wipe, the next Update shows the win scene only for
 * the order 6, 5, 4, 3, 2, 1, and the lose scene for any other order.
 */
using UnityEngine;

/// <summary>
/// 20关的界面逻辑
/// </summary>
public class Level20Scene : MonoBehaviour
{
	private Transform dusterImageTF;
	private Vector3 dusterImagePosition;
	//污垢的位置
	private Vector3 blotImagePosition1;
	private Vector3 blotImagePosition2;
	private Vector3 blotImagePosition3;
	private Vector3 blotImagePosition4;
	private Vector3 blotImagePosition5;
	private Vector3 blotImagePosition6;

	private bool isOver;
	[HideInInspector]
	public bool isPause;

	private float X;
	private float Y;
	private bool isPick;
	private float blotWidth;
	private float blotHeight;
	/// <summary>
	/// wipedCount counts blots wiped and indexes wipedOrder, which records the blot numbers in the
	/// order they were cleared.
	/// </summary>
	private int wipedCount;
	/// <summary>
	/// Each blot is deactivated as it is recorded and cannot match again, so at most six entries
	/// are written and the index stays in range.
	/// </summary>
	private int[] wipedOrder = new int[6];

	private void Awake()
	{
		isOver = false;
		isPause = false;
		// Each blot's hit box is 80 by 80 units, with blotWidth and blotHeight as full widths halved
		// in each test.
		blotWidth = 80;
		blotHeight = 80;
		dusterImageTF = transform.Find("Images/DusterImage");
		dusterImagePosition = dusterImageTF.localPosition;
		blotImagePosition1 = transform.Find("Images/BlotImage1").localPosition;
		blotImagePosition2 = transform.Find("Images/BlotImage2").localPosition;
		blotImagePosition3 = transform.Find("Images/BlotImage3").localPosition;
		blotImagePosition4 = transform.Find("Images/BlotImage4").localPosition;
		blotImagePosition5 = transform.Find("Images/BlotImage5").localPosition;
		blotImagePosition6 = transform.Find("Images/BlotImage6").localPosition;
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

		// This runs at the top of the frame after the sixth wipe, and isOver then stops both this
		// check and all dragging.
		if (wipedCount == 6)
		{
			isOver = true;
			bool isReverseOrder = true;
			// Compares slot j with 6 - j. The order 6,5,4,3,2,1 passes every slot, while
			// 6,5,4,3,1,2 fails at j = 4, where 1 is found instead of 2.
			for (int j = 0; j < 6; j++)
			{
				if (wipedOrder[j] != 6 - j)
				{
					isReverseOrder = false;
				}
			}
			if (isReverseOrder)
			{
				GameController.GC.ShowWinScene("你居然逆时针洗碗，看来我们合不来，分手吧！");
			}
			else
			{
				GameController.GC.ShowLoseScene("哇，爱妃你碗洗的好干净哦！");
			}
		}

		if (Input.GetMouseButtonDown(0))
		{
			dusterImagePosition = dusterImageTF.localPosition;
			X = (Input.mousePosition.x - (float)Screen.width / 2) * (960f / Screen.height);
			Y = (Input.mousePosition.y - (float)Screen.height / 2) * (960f / Screen.height);
			// A press outside the duster clears isPick, so blots are wiped only while the duster
			// is being dragged.
			if (X > dusterImagePosition.x - 59 && X < dusterImagePosition.x + 59 && Y < dusterImagePosition.y + 63 && Y > dusterImagePosition.y - 63)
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
			dusterImagePosition = new Vector3(X, Y, 0);
			dusterImageTF.localPosition = dusterImagePosition;

			// Positions come from Awake, but whether a blot remains is looked up by name each
			// frame. Blots are tested in ascending number, so if the duster covers blots 2 and 3
			// at once, 2 is recorded first.
			if (transform.Find("Images/BlotImage1").gameObject.activeInHierarchy == true &&
				dusterImagePosition.x < blotImagePosition1.x + blotWidth / 2 && dusterImagePosition.x > blotImagePosition1.x - blotWidth / 2
				&& dusterImagePosition.y < blotImagePosition1.y + blotHeight / 2 && dusterImagePosition.y > blotImagePosition1.y - blotHeight / 2)
			{
				transform.Find("Images/BlotImage1").gameObject.SetActive(false);
				wipedOrder[wipedCount] = 1;
				wipedCount++;
			}
			if (transform.Find("Images/BlotImage2").gameObject.activeInHierarchy == true &&
				dusterImagePosition.x < blotImagePosition2.x + blotWidth / 2 && dusterImagePosition.x > blotImagePosition2.x - blotWidth / 2
				&& dusterImagePosition.y < blotImagePosition2.y + blotHeight / 2 && dusterImagePosition.y > blotImagePosition2.y - blotHeight / 2)
			{
				transform.Find("Images/BlotImage2").gameObject.SetActive(false);
				wipedOrder[wipedCount] = 2;
				wipedCount++;
			}
			if (transform.Find("Images/BlotImage3").gameObject.activeInHierarchy == true &&
				dusterImagePosition.x < blotImagePosition3.x + blotWidth / 2 && dusterImagePosition.x > blotImagePosition3.x - blotWidth / 2
				&& dusterImagePosition.y < blotImagePosition3.y + blotHeight / 2 && dusterImagePosition.y > blotImagePosition3.y - blotHeight / 2)
			{
				transform.Find("Images/BlotImage3").gameObject.SetActive(false);
				wipedOrder[wipedCount] = 3;
				wipedCount++;
			}
			if (transform.Find("Images/BlotImage4").gameObject.activeInHierarchy == true &&
				dusterImagePosition.x < blotImagePosition4.x + blotWidth / 2 && dusterImagePosition.x > blotImagePosition4.x - blotWidth / 2
				&& dusterImagePosition.y < blotImagePosition4.y + blotHeight / 2 && dusterImagePosition.y > blotImagePosition4.y - blotHeight / 2)
			{
				transform.Find("Images/BlotImage4").gameObject.SetActive(false);
				wipedOrder[wipedCount] = 4;
				wipedCount++;
			}
			if (transform.Find("Images/BlotImage5").gameObject.activeInHierarchy == true &&
				dusterImagePosition.x < blotImagePosition5.x + blotWidth / 2 && dusterImagePosition.x > blotImagePosition5.x - blotWidth / 2
				&& dusterImagePosition.y < blotImagePosition5.y + blotHeight / 2 && dusterImagePosition.y > blotImagePosition5.y - blotHeight / 2)
			{
				transform.Find("Images/BlotImage5").gameObject.SetActive(false);
				wipedOrder[wipedCount] = 5;
				wipedCount++;
			}
			if (transform.Find("Images/BlotImage6").gameObject.activeInHierarchy == true &&
				dusterImagePosition.x < blotImagePosition6.x + blotWidth / 2 && dusterImagePosition.x > blotImagePosition6.x - blotWidth / 2
				&& dusterImagePosition.y < blotImagePosition6.y + blotHeight / 2 && dusterImagePosition.y > blotImagePosition6.y - blotHeight / 2)
			{
				transform.Find("Images/BlotImage6").gameObject.SetActive(false);
				wipedOrder[wipedCount] = 6;
				wipedCount++;
			}
		}

		if (Input.GetMouseButtonUp(0))
		{
			// Releasing leaves the duster where it is, without returning it to a start position.
			isPick = false;
		}
	}
}
