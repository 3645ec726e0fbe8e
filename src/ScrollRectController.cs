using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Gives the level scroll view page snapping. While no drag is active, Update eases the horizontal
/// position toward a target stop. When a drag ends, the nearest of ten evenly spaced stops becomes
/// the target. The left and right page buttons instead move the position by one page directly.
/// </summary>
public class ScrollRectController : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    //ScrollRect滑到的位置
    private float[] pageArray = { 0f, 0.111120f, 0.22223f, 0.33334f, 0.44445f, 0.55556f, 0.66667f, 0.77778f, 0.88889f,1.00000f };
    //平滑滚动的系数
    public float smoothing = 4f;       
    private UnityEngine.UI.ScrollRect scrollrect;
    //设置滑动的目标位置
    private float targetHorizontalPosition;
    //是否正在拖拽
    private bool isDraging;

    void Awake()
    {
        // GameObject.Find only returns active objects, so these must be active when Awake runs.
        scrollrect = GameObject.Find("LevelScrollRect").GetComponent<ScrollRect>();
        GameObject.Find("LeftPageButton").GetComponent<Button>().onClick.AddListener(LastPage);
        GameObject.Find("RightPageButton").GetComponent<Button>().onClick.AddListener(NextPage);
    }       
    void Update()
    {
        //如果没在拖拽，则平滑的挪动到目标位置
        if (isDraging == false)
        {
            // Lerp closes a fraction of the gap each frame; at 60 fps with smoothing 4, that is
            // about 6.7 percent.
            scrollrect.horizontalNormalizedPosition = Mathf.Lerp(scrollrect.horizontalNormalizedPosition, targetHorizontalPosition, Time.deltaTime * smoothing);
        }
    }
    //开始拖拽时调用
    public void OnBeginDrag(PointerEventData eventData)
    {
        isDraging = true;
    }
    //停止拖拽时调用
    public void OnEndDrag(PointerEventData eventData)
    {
        isDraging = false;
        //滑动结束时计算离哪个位置近，则设置平滑移动的目标位置
        //相当于贴边效果
        float posX = scrollrect.horizontalNormalizedPosition;
        int index = 0;
        float offset = Mathf.Abs(pageArray[index] - posX);
        for (int i = 1; i < pageArray.Length; i++)
        {
            float temp = Mathf.Abs(pageArray[i] - posX);
            // The strict comparison keeps the lower stop on a tie; for posX 0.3 the nearest stop
            // is 0.33334, index 3.
            if (temp < offset)
            {
                index = i;
                offset = temp;
            }
        }
        targetHorizontalPosition = pageArray[index];
    }

    public void NextPage()
    {
        if (scrollrect.horizontalNormalizedPosition > 0.9)
        {

        }
        else
        {
            // Keeps Update from easing back to the old target; the flag stays set until the next
            // drag ends.
            isDraging = true;
            scrollrect.horizontalNormalizedPosition += 0.111120f;
        }
        GameController.GC.playOnClik();
    }
    public void LastPage()
    {
        if (scrollrect.horizontalNormalizedPosition < 0.1)
        {

        }
        else
        {
            isDraging = true;
            scrollrect.horizontalNormalizedPosition -= 0.111120f;

        }
        GameController.GC.playOnClik();
    }
}
