/*
 * Chains two drags. Once nailMessage2 reports a drag, it is pinned at (120, -80) and locked, and
 * grandMother's Image starts receiving raycasts so it can be dragged. A drag of grandMother then
 * starts Win, which shows the win scene two seconds after any pause ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 31-0
/// </summary>
public class Level31Scene : MonoBehaviour
{
    public DragItem nailMessage2;
    public DragItem grandMother;
    private bool isPause;
    private bool isOver;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        isPause = GameController.GC.isPause;
        if (isOver || isPause) return;
        if (nailMessage2.isDraged)
        {
            // Repeats every frame while isDraged stays true, keeping the message pinned.
            nailMessage2.transform.localPosition = new Vector3(120f, -80f, 0f);
            nailMessage2.stopDrag = true;
            grandMother.GetComponent<Image>().raycastTarget = true;
        }
        if (grandMother.isDraged)
        {
            isOver = true;
            StartCoroutine("Win");
        }

    }

    IEnumerator Win()
    {
        while (true)
        {
            if (isPause)
            {
                yield return null;
            }
            else
            {
                yield return new WaitForSeconds(2f);
                GameController.GC.ShowWinScene("刚才我太奶奶给我托梦了，让我们分手！");
                yield break;
            }
        }
    }
}
