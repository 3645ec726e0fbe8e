/*
 * Runs a countdown. A coroutine adds unpaused time and shows the clock from 18:59:45. After 15 s
 * it shows 19:00:00, swaps the emperor sprite and walks him right 2 units a frame, and Update ends
 * with a loss once his x reaches 300. The play button opens an ad panel. Once IsAdvertising is
 * called, the coroutine freezes and Update ends with a win on its next unpaused frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Level6Scene : MonoBehaviour
{

    //场景循环控制
    bool isOver;
    bool isPause;//是否暂停
    bool isAdvertising;//标记是否观看广告
    /// <summary>
    /// Advertising sets this, but nothing in this class reads it.
    /// </summary>
    public bool isAdvertisingButton;//按钮是否按下

    //点击位置
    float X;
    float Y;
    //广告面板
    public GameObject panel;

    //时间文本
    public Text timeText;

    //皇上的图片
    public Sprite emperorImage;

    //皇上的位置
    private Transform emperorImageTF;
    /// <summary>
    /// This is never read from the transform, so it starts at zero and the first walk step puts the
    /// emperor at (2, -30).
    /// </summary>
    private Vector3 emperorPosition;

    void Awake()
    {
        isOver = false;
        isPause = false;
        isAdvertising = false;

        emperorImageTF = transform.Find("Images/EmperorImage");

        panel.SetActive(false);

    }
    // Use this for initialization
    void Start()
    {
        //开启的协程
        StartCoroutine("StartLevel6Game");

        //按钮绑定
        transform.Find("Buttons/PlayButton").GetComponent<Button>().onClick.AddListener(ShowPanel);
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
        // 300 units at 2 per frame takes 150 moving frames after the 15 s mark.
        if (emperorPosition.x >= 300)
        {
            isOver = true;
            GameController.GC.ShowLoseScene("皇上去和半月约会去咯");
            return;
        }
        if (isAdvertising)
        {
            isOver = true;
            GameController.GC.ShowWinScene("皇上错过了约会时间，被半月狂揍了一顿！");
            return;
        }

    }

    /// <summary>
    /// 游戏开始协程
    /// </summary>
    /// <returns></returns>
    IEnumerator StartLevel6Game()
    {
        float i = 0f;
        while (true)
        {
            //判断游戏是否暂停
            if (isPause || isAdvertising)
            {
                // isAdvertising also freezes the clock, so the time text keeps the value
                // IsAdvertising set.
                yield return null;
            }
            else //没有暂停
            {
                i += Time.deltaTime;
                if (i >= 15f)
                {
                    timeText.text = "19:00:00";
                    emperorImageTF.GetComponent<Image>().sprite = emperorImage;
                    emperorPosition.y = -30;
                    emperorPosition.x += 2f;
                    emperorImageTF.localPosition = emperorPosition;
                }
                else
                {
                    // The seconds show 45 plus the whole elapsed seconds, e.g. i = 3.7 gives
                    // "18:59:48". Because i stays under 15 here, the display tops out at 59.
                    timeText.text = "18:59:" + ((int)(45f + i)).ToString();
                }
                yield return null;
            }
        }

    }
    #region 播放广告 
    //显示广告
    public void ShowPanel()
    {
        panel.SetActive(true);
        GameController.GC.playOnClik();
    }
    //关闭广告动画
    public void ClosePanel()
    {
        panel.SetActive(false);
        GameController.GC.playOnClik();
    }
    //观看广告
    public void Advertising()
    {
        GameController.GC.GoldAdvertising();
        // Clears the shared pause flag that each Update copies in.
        GameController.GC.isPause = false;
        isAdvertisingButton = true;
    }
    //标记广告正在播放以时间文本改变
    public void IsAdvertising()
    {
        isAdvertising = true;
        timeText.text = "19:00:03";
    }
    #endregion
}
