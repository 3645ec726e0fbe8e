/*
 * Runs a level where the player drags a copy of the food onto the girl to lure the emperor away.
 * Pressing on the food spawns a copy of foodImageGO under Images, and the copy follows the
 * pointer. On release the copy is destroyed. If it was over the girl, her sprite is swapped, the
 * emperor's heart is shown, and a coroutine walks him diagonally up and to the left, one unit per
 * frame. When his x reaches -40 the coroutine sets isEat, and Update shows the win panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level9Scene : MonoBehaviour
{
    Transform emperorImageTF;
    Vector3 emperorPosition;
    Transform foodTF;
    Vector3 foodPosition;
    Vector3 girlPosition;

    bool isOver;
    /// <summary>
    /// Update overwrites this from GameController each frame, and the coroutine reads this copy.
    /// </summary>
    public bool isPause;
    GameObject heartImage;

    public Sprite GirlSprit;

    float X;
    float Y;

    bool isPick;
    bool isEat;
    public GameObject foodImageGO;
    GameObject foodGO;
    Vector3 foodGOPosition;

    private void Awake()
    {
        isOver = false;
        isPause = false;

        emperorImageTF = transform.Find("Images/EmperorImage");
        emperorPosition = emperorImageTF.localPosition;
        foodTF = transform.Find("Images/FoodImage");
        foodPosition = foodTF.localPosition;
        girlPosition = transform.Find("Images/GirlImage").localPosition;

        heartImage = transform.Find("Images/EmperorImage/HeartImage").gameObject;
        heartImage.SetActive(false);
    }

    // Start is called before the first frame update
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
        // Set by the coroutine; isOver then keeps the win panel from being shown more than once.
        if (isEat == true)
        {
            isOver = true;
            GameController.GC.ShowWinScene("皇上，你给我回来！");
        }

        if (Input.GetMouseButtonDown(0))
        {
            X = (Input.mousePosition.x - Screen.width / 2f) * (960f / Screen.height);
            Y = (Input.mousePosition.y - Screen.height / 2f) * (960f / Screen.height);
            // The pick area reaches 19 units either side of the original food horizontally and 20
            // units vertically; the original never moves, only the copy does.
            if (X > foodPosition.x - 19 && X < foodPosition.x + 19 && Y < foodPosition.y + 20 && Y > foodPosition.y - 20)
            {
                isPick = true;
                foodGO = Instantiate(foodImageGO, transform.Find("Images"));
            }
            else
            {
                isPick = false;
            }
        }

        if (Input.GetMouseButton(0) && isPick == true)
        {
            X = (Input.mousePosition.x - Screen.width / 2f) * (960f / Screen.height);
            Y = (Input.mousePosition.y - Screen.height / 2f) * (960f / Screen.height);
            foodGO.transform.localPosition = new Vector3(X, Y, 0);
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (foodGO)
            {
                foodGOPosition = foodGO.transform.localPosition;
                // The drop box reaches 34 units either side of the girl horizontally and 77 units
                // vertically.
                if (foodGOPosition.x < girlPosition.x + 34 && foodGOPosition.x > girlPosition.x - 34
                    && foodGOPosition.y < girlPosition.y + 77 && foodGOPosition.y > girlPosition.y - 77)
                {
                    transform.Find("Images/GirlImage").GetComponent<Image>().sprite = GirlSprit;
                    heartImage.SetActive(true);
                    StartCoroutine("StartLevel9Game");
                }
                Destroy(foodGO);
            }
        }
    }
    IEnumerator StartLevel9Game()
    {
        while (true)
        {
            if (isPause == true)
            {
                yield return null;
            }
            else
            {
                // This is an exact test; from x 60, for example, it takes 100 unpaused frames to
                // reach -40.
                if (emperorPosition.x == -40)
                {
                    isEat = true;
                    yield break;
                }
                emperorPosition.x--;
                emperorPosition.y++;
                emperorImageTF.localPosition = emperorPosition;

                yield return null;
            }
        }
    }
}
