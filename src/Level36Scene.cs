/*
 * Turns a volume reading from GameController.GetVlome into play: above 30 the animator's isWave
 * flag is set, and above 50 the level ends. Win then tilts the flagstaff frame by frame before
 * showing the win scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 36-0
/// </summary>
public class Level36Scene : MonoBehaviour
{
    private bool isPause;
    private bool isOver;

    public Animator anim;
    public Transform flagstaffTF;
    private Quaternion flagstaffRotation;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        isPause = GameController.GC.isPause;
        if (isOver || isPause) return;
        float volum = GameController.GC.GetVlome();
        if (volum > 30f)
        {
            anim.SetBool("isWave", true);
        }
        else
        {
            anim.SetBool("isWave", false);
        }
        // A reading over 50 has also set isWave this frame, and isOver then stops Update, so the
        // flag stays on.
        if (volum > 50f)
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
                flagstaffRotation = flagstaffTF.rotation;
                // Each unpaused frame adds 0.01 to the rotation's z component and writes it back,
                // until the z read from the transform reaches 0.8.
                if (flagstaffTF.rotation.z < 0.8f)
                {
                    flagstaffRotation.z += 0.01f;
                    flagstaffTF.rotation = flagstaffRotation;
                    yield return null;
                }
                else
                {
                    GameController.GC.ShowWinScene("啊，帅旗断了，这是不祥之兆啊，我们要分手！");
                    yield break;
                }
            }
        }
    }
}
