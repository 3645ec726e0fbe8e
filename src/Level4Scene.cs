/*
 * Runs a sled ride. The StartLevel4Game coroutine scrolls two background panels left 2 units a
 * frame, and at fixed panel positions it raises or lowers the riders and the cart to play out
 * bumps. Update lets the player click the left or right safety belt away. At the next raised mark,
 * a rider without a belt starts flying: drifting up and right, or chasing the other rider if that
 * one is already airborne. The level ends when either rider's x reaches 400. The queen arriving
 * wins unless the emperor is flying, and the emperor arriving wins unless the queen is flying.
 */
using System.Collections;
using UnityEngine;

public class Level4Scene : MonoBehaviour {
    private Transform queenImageTF;

    private Transform emperorImageTF;
    /// <summary>
    /// These copies hold the riders' positions; both the coroutine and Update edit them and then
    /// push them to the transforms.
    /// </summary>
    private Vector3  queenPosition, emperorPosition;

     //记录背景图片所属的
    private Transform bgImageTF;
    private Transform bg1ImageTF;
    private Vector3 bgImagePosition, bgImage1Position;

    //滑雪车的位置
    private Transform gharryTF;
    private Vector3 gharryPosition;

    //保险带的位置
    private Transform rightSafetyBeltTF;
    private Vector3 rightSafetyBeltPosition;

    private Transform leftSafetyBeltTF;
    private Vector3 leftSafetyBeltPosition;

    //判断游戏是否暂停中
    public bool isPause;

    //判断游戏是否结束
    private bool isOver;

    //判断皇上或王后是否要飞
    private bool isEmperorFly, isQueenFly; 

    //正在飞的人是否继续跟随对方飞
    private bool isEmperorFlying, isQueenFlying;

    //控制皇上或者王后的保险带是否开启
    private bool isLeftSafe = true,isRightSafe=true;

    //获取鼠标点击位置坐标
    float X, Y;
    // Use this for initialization
    void Start () {
        StartCoroutine("StartLevel4Game");
	}

    private void Awake()
    {
        //初始化一些变量
        isPause = false;

        queenImageTF = transform.Find("Images/Baffle/QueenImage");
       
        emperorImageTF = transform.Find("Images/Baffle/EmperorImage");
        queenPosition = queenImageTF.localPosition;
        emperorPosition = emperorImageTF.localPosition;

        bgImageTF = transform.Find("Images/BGImage");
        bg1ImageTF = transform.Find("Images/BGImage1");
        bgImagePosition = bgImageTF.localPosition;
        bgImage1Position = bg1ImageTF.localPosition;

        gharryTF = transform.Find("Images/GharryImage");
        gharryPosition = gharryTF.localPosition;

        leftSafetyBeltTF = transform.Find("Images/GharryImage/LeftSafetyBeltImage");
        leftSafetyBeltPosition = leftSafetyBeltTF.localPosition;
        rightSafetyBeltTF = transform.Find("Images/GharryImage/RightSafetyBeltImage");
        rightSafetyBeltPosition = rightSafetyBeltTF.localPosition;
    }
    
    /// <summary>
    /// 
    /// 游戏正在进行
    /// 
    /// </summary>
    // Update is called once per frame
    void Update () {
        //控制场景的暂停或开始
        isPause = GameController.GC.isPause;
        if (isOver|| isPause)
        {
            return;
        }
        //如果到达终点，则游戏结束
       if(queenPosition.x>=400f) 
        {
            isOver = true;
            StopCoroutine("StartLevel4Game");
            if(isEmperorFly) 
            {
                //皇上飞走了，此时王后到达终点，则皇上输
                GameController.GC.ShowLoseScene();
            }
            else
            {
                //皇上没有飞走，此时王后到达终点，则皇上赢
                GameController.GC.ShowWinScene("看这回还不拆散你俩！");
            }
            return;
        }
        
        // This runs after the queen check, so if both riders pass 400 in one frame the queen's
        // rule decides.
        if (emperorPosition.x>=400f)
        {
            isOver = true;
            StopCoroutine("StartLevel4Game");
            if(isQueenFly)
            {
                GameController.GC.ShowLoseScene();
            }
            else
            {
                GameController.GC.ShowWinScene("看这回还不拆散你俩！");
            }
            return;
        }
        if(isEmperorFly) //飞的时候设置位置
        {
            if(isQueenFlying)
            {
                // Each frame closes a Time.deltaTime * 1.2 share of the gap to a point 50 units
                // left of the queen at her height; at 60 fps that is 2% per frame.
                emperorPosition.y = Mathf.Lerp(emperorPosition.y, queenPosition.y, Time.deltaTime * 1.2f);
                emperorPosition.x = Mathf.Lerp(emperorPosition.x, queenPosition.x - 50f, Time.deltaTime * 1.2f);
                // The emperor snaps once he is less than 110 behind the queen, which is within 60
                // units of his target. E.g. with the queen at x 300 and the emperor at x 200, the
                // gap is 100, so he jumps to x 250 at her y.
                if (queenPosition.x - emperorPosition.x < 110)
                {
                    emperorPosition.y = queenPosition.y;
                    emperorPosition.x = queenPosition.x - 50f;
                }
            }
            else
            {
                // Free flight is frame-based: 1 unit right and 0.6 up per frame, regardless of
                // Time.deltaTime.
                emperorPosition.x++;
                emperorPosition.y += 0.6f;
            }
            emperorImageTF.localPosition = emperorPosition;
        }
        if(isQueenFly) //同理
        {
            if (isEmperorFlying)
            {
                queenPosition.y = Mathf.Lerp(queenPosition.y, emperorPosition.y, Time.deltaTime * 1.2f);
                queenPosition.x = Mathf.Lerp(queenPosition.x, emperorPosition.x + 50f, Time.deltaTime * 1.2f);
                // The queen's target is 50 units right of the emperor, so this also snaps once she
                // is within 60 units of it.
                if (emperorPosition.x - queenPosition.x < 10)
                {
                    queenPosition.y = emperorPosition.y;
                    queenPosition.x = emperorPosition.x + 50f;
                }
            }
            else
            {
                queenPosition.x++;
                queenPosition.y += 0.6f;
            }
            queenImageTF.localPosition = queenPosition;
        }

        if (Input.GetMouseButtonDown(0))//当用户点击屏幕则触发下面代码
        {
            //获得当前鼠标坐标
            X = (Input.mousePosition.x - Screen.width / 2f) * (960f / Screen.height);
            Y = (Input.mousePosition.y - Screen.height / 2f) * (960f / Screen.height);

            // The offset moves the click into the cart's frame, because the belt positions cached
            // in Awake are local to GharryImage. The Y shift equals the cart's lowered y of
            // -134.5, so hits line up while the cart is down.
            X += 42.7f;
            Y += 134.5f;

            // 通过用户鼠标点击位置与保险带所在位置左右25f、上下15f范围内判断用户所点击保险带
            if (isLeftSafe && X > leftSafetyBeltPosition.x - 25f && X < leftSafetyBeltPosition.x + 25f
                && Y < leftSafetyBeltPosition.y + 15f && Y > leftSafetyBeltPosition.y - 15)
            {
                // Clearing the flag before Destroy stops later clicks from testing a belt that no
                // longer exists; the hit box is 50 wide and 30 tall.
                isLeftSafe = false;
                Destroy(leftSafetyBeltTF.gameObject);
            }
            if (isRightSafe && X > rightSafetyBeltPosition.x - 25f && X < rightSafetyBeltPosition.x + 25f
                && Y < rightSafetyBeltPosition.y + 15f && Y > rightSafetyBeltPosition.y - 15)
            {
                isRightSafe = false;
                Destroy(rightSafetyBeltTF.gameObject);
            }
        }
    }

    /// <summary>
    /// 协程方法：开始游戏
    /// </summary>
    /// <returns></returns>
    IEnumerator StartLevel4Game()
    {
        while (true)
        {
            if (!isPause)
            {
                //改变背景与雪车的位置
                bgImagePosition.x -= 2f;
                // Both panels step by exactly 2 and the marks below are tested with ==, so they
                // fire only if a panel's x lands exactly on them; a start x that is odd or
                // fractional would never hit them.
                bgImage1Position.x -= 2f;
                bgImageTF.localPosition = bgImagePosition;
                bg1ImageTF.localPosition = bgImage1Position;

                //当背景1到达一定位置时赋值给背景2
                if (bgImagePosition.x == 0)
                {
                    // When one panel reaches 0, the other moves to 720, so the two leapfrog. E.g.
                    // panel A at 0 puts B at 720, and 360 frames later B reaches 0 and puts A at
                    // 720.
                    bgImage1Position.x = 720f;
                }

                //当背景2到达一定位置时赋值给背景1
                if (bgImage1Position.x == 0)
                {
                    bgImagePosition.x = 720f;
                }

                //当背景到达上坡时
                if (bgImagePosition.x == -120f || bgImagePosition.x == -400f || bgImage1Position.x == -120f || bgImage1Position.x == -400f)
                {

                    // Each raised span runs from the -120 mark to -130, or from -400 to -410: 5
                    // frames at 2 units each.
                    if (isEmperorFly) 
                    {
                        //如果皇上正在飞，则不用还原位置
                    }
                    else
                    {
                        //重置皇上位置
                        emperorPosition.y = 10f;
                        emperorImageTF.localPosition = emperorPosition;

                    }
                    if (isQueenFly)
                    {
                        //如果王后正在飞，则不用还原位置
                         
                    }
                    else
                    {
                        //重置王后位置
                        queenPosition.y = 10f;
                        queenImageTF.localPosition = queenPosition;
                    }
                    //王后乘坐的雪车上升
                    gharryPosition.y = -124.5f;
                    // The cart is lifted 10 units above its lowered -134.5.
                    gharryTF.localPosition = gharryPosition;
                    // A launch happens only on a raised-mark frame with the belt gone, so a belt
                    // clicked between marks waits for the next one.
                    if (!isLeftSafe && !isEmperorFly)//如果皇上的保险带被点击，则皇上先飞
                    {
                        isEmperorFly = true;
                        // If the queen is already above rest height, the emperor chases her
                        // instead of flying free.
                        if (isQueenFly && queenPosition.y > 10f)  
                        {
                            //如果王后正在飞，则王后继续飞
                            isQueenFlying = true;
                        }
                    }
                    if (!isRightSafe && !isQueenFly)//如果王后的保险带被点击，则王后先飞
                    {
                        isQueenFly = true;
                        if (isEmperorFly && emperorPosition.y>10f) 
                        {
                            isEmperorFlying = true;
                        }
                    }
                }

                //当背景到达下坡时
                if (bgImagePosition.x == -130f || bgImagePosition.x == -410f || bgImage1Position.x == -130f || bgImage1Position.x == -410f)
                {
                    
                    if (isEmperorFly)
                    {
                        //如果皇上正在飞，则不用还原位置
                    }
                    else
                    {
                        //重置皇上位置
                        emperorPosition.y = 0f;
                        emperorImageTF.localPosition = emperorPosition;
                       
                    }
                    if (isQueenFly)
                    {
                        //如果王后正在飞，则不用还原位置
                    }
                    else
                    {
                        //重置王后位置
                        queenPosition.y = 0f;
                        queenImageTF.localPosition = queenPosition;
                    }
                    //重置王后与皇上雪车的位置
                    gharryPosition.y = -134.5f;
                    // Lowering the cart back to -134.5 ends the bump.
                    gharryTF.localPosition = gharryPosition;
                }
                yield return null;
            }
            else
            {
                // Paused frames skip everything, which freezes the scrolling and the bumps.
                yield return null;
            }
        }
    }
}
