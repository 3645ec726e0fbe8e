/*
 * Runs a drag-and-drop puzzle. The player drags the skip-level image to enable the key, drops the
 * key on the drawer to release a Mentos, then drops the coke and the Mentos on the emperor before
 * a timer removes all five food images. Awake caches each image's transform and starting position.
 * Each frame, Update hit-tests a press against the cached positions, moves the grabbed image while
 * the button is held, and on release accepts the drop or snaps the image back. The
 * StartLevel10Game coroutine sets isLose, and Update turns isLose or the two eaten flags into an
 * end screen through GameController.GC.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level10Scene : MonoBehaviour {

    /// <summary>
    /// Fields named ...Position hold each image's current position in canvas-local units and are
    /// used for hit tests and drop tests. Fields named ...InitialPosition hold where an image snaps
    /// back when a drop misses.
    /// </summary>
    Transform skipLevelImageTF, keyImageTF, cokeImageTF, mentosImageTF, drawerImageTF;
    Vector3 skipLevelImagePosition, skipLevelInitialPosition, keyImagePosition, keyInitialPosition, emperorPosition, queenPosition;
    Vector3 cokeImagePosition, cokeInitialPosition, mentosImagePosition, mentosInitialPosition, drawerImagePosition;
    Transform waterColumnTF;
    GameObject skipLevelButton;

    /// <summary>
    /// The ...Pick flags record which image the current press grabbed. isEatCoke and isEatMentos
    /// together trigger the win and isLose the loss. isOver blocks all further input once an end
    /// screen has been requested.
    /// </summary>
    bool isOver, isSkipLevelPick, isKeyShow, isKeyPick, isMentosPick, isEatMentos, isCokePick, isEatCoke, isCokeEmpty, isLose;
    public bool isPause;

    public Sprite cokeImage;
    public Animator anim;

    /// <summary>
    /// X and Y hold the last pointer position in local units. i is the number of the next food
    /// image to remove, counting from 1; the value 6 means all five are gone.
    /// </summary>
    float X, Y;
    int i;

    private void Awake() {
        isOver = false;
        isPause = false;
        i = 1;
        skipLevelImageTF = transform.Find("Images/SkipLevelImage");
        skipLevelImagePosition = skipLevelImageTF.localPosition;
        skipLevelInitialPosition = skipLevelImageTF.localPosition;
        keyImageTF = transform.Find("Images/KeyImage");
        keyImagePosition = keyImageTF.localPosition;
        keyInitialPosition = keyImageTF.localPosition;
        mentosImageTF = transform.Find("Images/MentosImage");
        mentosImagePosition = mentosImageTF.localPosition;
        mentosInitialPosition = mentosImageTF.localPosition;
        cokeImageTF = transform.Find("Images/CokeImage");
        cokeImagePosition = cokeImageTF.localPosition;
        cokeInitialPosition = cokeImageTF.localPosition;
        drawerImageTF = transform.Find("Images/DrawerImage");
        drawerImagePosition = drawerImageTF.localPosition;
        // The emperor and queen positions are read once and used only as drop targets.
        emperorPosition = transform.Find("Images/Emperor").localPosition;
        queenPosition = transform.Find("Images/Queen").localPosition;
        waterColumnTF = transform.Find("Images/WaterColumnImage");
    }

    void Start () {
        skipLevelButton = GameObject.Find("SkipLevelButton");
        // The skip button is hidden during play and shown again when the level ends, whether won
        // or lost.
        skipLevelButton.SetActive(false);
        StartCoroutine("StartLevel10Game");
        waterColumnTF.gameObject.SetActive(false);
    }
	void Update () {
        // Pause mirrors GameController each frame, and the coroutine reads this copy.
        isPause = GameController.GC.isPause;
        if (isOver || isPause) return;
        if (isLose)
        {
            isOver = true;
            skipLevelButton.SetActive(true);
            // isOver is set first so this end screen is requested only once.
            GameController.GC.ShowLoseScene("皇上和半月皇后吃完饭去压马路咯~");
            return;
        }
        if(isEatCoke && isEatMentos)
        {
            isOver = true;
            skipLevelButton.SetActive(true);
            // Win shows the win screen after 3 seconds, which leaves time for the water animation
            // started here.
            StartCoroutine("Win");
            waterColumnTF.gameObject.SetActive(true);
            anim.SetBool("isWater", true);
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            //点击时，判断点击的是不是饮料
            X = (Input.mousePosition.x - Screen.width / 2f) * 960 / Screen.height;
            Y = (Input.mousePosition.y - Screen.height / 2f) * 960 / Screen.height;
            // The hit box is 54 by 136 units around the coke. An emptied coke can no longer be
            // grabbed.
            if (!isCokeEmpty && X > cokeImagePosition.x - 27f && X < cokeImagePosition.x + 27f && Y < cokeImagePosition.y + 68f && Y > cokeImagePosition.y - 68f)
            {
                isCokePick = true;
            }
            else isCokePick = false;
            //再判断点击的是不是跳级按键or钥匙
            if(isKeyShow && transform.Find("Images/KeyImage"))
            {
                if (X > keyImagePosition.x - 35f && X < keyImagePosition.x + 35f && Y < keyImagePosition.y + 29f && Y > keyImagePosition.y - 29f)
                    isKeyPick = true;
                else isKeyPick = false;
            }
            else
            {
                if (X > skipLevelImagePosition.x - 35f && X < skipLevelImagePosition.x + 35f && Y < skipLevelImagePosition.y + 29f && Y > skipLevelImagePosition.y - 29f)
                    isSkipLevelPick = true;
                else
                    isSkipLevelPick = false;
            }
            
            // The Mentos can be grabbed only after the drawer has activated it, and not after it
            // has been destroyed on the emperor.
            if (transform.Find("Images/MentosImage") && mentosImageTF.gameObject.activeInHierarchy)
            {
                if (X > mentosImagePosition.x - 26f && X < mentosImagePosition.x + 26f && Y < mentosImagePosition.y + 18f && Y > mentosImagePosition.y - 18f)
                    isMentosPick = true;
                else
                    isMentosPick = false;
            }
        }
        if (Input.GetMouseButton(0))
        {
            //如果点击的是饮料
            if (isCokePick)
            {
                X = (Input.mousePosition.x - Screen.width / 2f) * 960 / Screen.height;
                Y = (Input.mousePosition.y - Screen.height / 2f) * 960 / Screen.height;
                // The position field is updated along with the transform, so the release test uses
                // the spot where the image was let go.
                cokeImagePosition = new Vector3(X, Y, 0);
                cokeImageTF.localPosition = cokeImagePosition;
            }
            //如果点击的是钥匙
            if (isKeyShow)
            {
                if (isKeyPick)
                {
                    X = (Input.mousePosition.x - Screen.width / 2f) * 960 / Screen.height;
                    Y = (Input.mousePosition.y - Screen.height / 2f) * 960 / Screen.height;
                    keyImagePosition = new Vector3(X, Y, 0);
                    keyImageTF.localPosition = keyImagePosition;
                }
            }
            else
            {
                //如果点击的是跳级按键
                if (isSkipLevelPick)
                {
                    X = (Input.mousePosition.x - Screen.width / 2f) * 960 / Screen.height;
                    Y = (Input.mousePosition.y - Screen.height / 2f) * 960 / Screen.height;
                    skipLevelImagePosition = new Vector3(X, Y, 0);
                    skipLevelImageTF.localPosition = skipLevelImagePosition;
                }
            }
            //如果点击的是Mentos
            if (isMentosPick)
            {
                X = (Input.mousePosition.x - Screen.width / 2f) * 960 / Screen.height;
                Y = (Input.mousePosition.y - Screen.height / 2f) * 960 / Screen.height;
                mentosImagePosition = new Vector3(X, Y, 0);
                mentosImageTF.localPosition = mentosImagePosition;
            }
            
        }
        if (Input.GetMouseButtonUp(0))
        {
            if(isCokePick)
            {
                // A drop within 70 units horizontally and 100 vertically of the emperor counts as
                // drinking: the sprite changes, the coke returns home and is marked empty.
                if (cokeImagePosition.x < emperorPosition.x + 70 && cokeImagePosition.x > emperorPosition.x - 70 && cokeImagePosition.y < emperorPosition.y + 100 && cokeImagePosition.y > emperorPosition.y - 100)
                {
                    cokeImageTF.GetComponent<Image>().sprite = cokeImage;
                    isEatCoke = true;
                    cokeImageTF.localPosition = cokeInitialPosition; cokeImagePosition = cokeInitialPosition;
                    isCokeEmpty = true;
                }
                    
                
                // A drop on the queen also empties the coke but leaves isEatCoke false, so the
                // coke can no longer count toward the win. Every other case resets the coke's
                // position here, including a drop already handled on the emperor.
                if (cokeImagePosition.x < queenPosition.x + 50 && cokeImagePosition.x > queenPosition.x - 50 && cokeImagePosition.y < queenPosition.y + 100 && cokeImagePosition.y > queenPosition.y - 100)
                {
                    cokeImageTF.GetComponent<Image>().sprite = cokeImage;
                    cokeImageTF.localPosition = cokeInitialPosition; cokeImagePosition = cokeInitialPosition;
                    isCokeEmpty = true;
                }
                else
                {
                    cokeImageTF.localPosition = cokeInitialPosition; cokeImagePosition = cokeInitialPosition;
                }
                isCokePick = false;
            }
            //放回原位
            if (isSkipLevelPick)
            {
                // Each release lowers the image 75 units below its last resting spot and sets
                // isKeyShow. While the key exists, presses go to the key instead of this image.
                skipLevelInitialPosition.y -= 75f;
                skipLevelImageTF.localPosition = skipLevelInitialPosition;
                isKeyShow = true;
                isSkipLevelPick = false;
                // Sibling index 1 puts it near the front of its parent's children, so later
                // siblings draw over it.
                skipLevelImageTF.SetSiblingIndex(1);
            }
            //如果点击的是钥匙
            if (isKeyPick)
            {
                //如果钥匙位于抽屉上就安上
                if (keyImagePosition.x < drawerImagePosition.x + 90 && keyImagePosition.x > drawerImagePosition.x - 90 && keyImagePosition.y < drawerImagePosition.y + 35 && keyImagePosition.y > drawerImagePosition.y - 35)
                {
                    // Destroy takes effect at the end of the frame, and later Find checks then
                    // treat the key as gone.
                    Destroy(keyImageTF.gameObject);
                    // The Simple image type and a 40-unit drop show the drawer open as the Mentos
                    // appears.
                    drawerImageTF.GetComponent<Image>().type = Image.Type.Simple;
                    drawerImagePosition.y -= 40;
                    drawerImageTF.localPosition = drawerImagePosition;
                    mentosImageTF.gameObject.SetActive(true);
                }
                //如果钥匙不位于抽屉上则放回原位
                else
                {
                    keyImageTF.localPosition = keyInitialPosition; keyImagePosition = keyInitialPosition;
                }
                isKeyPick = false;
            }
            //如果点击的是Mentos
            if(isMentosPick)
            {
                // Uses the same emperor drop box as the coke, and a hit consumes the Mentos for
                // good.
                if (mentosImagePosition.x < emperorPosition.x + 70 && mentosImagePosition.x > emperorPosition.x - 70 && mentosImagePosition.y < emperorPosition.y + 100 && mentosImagePosition.y > emperorPosition.y - 100)
                {
                    Destroy(mentosImageTF.gameObject);
                    isEatMentos = true;
                }
                else
                {
                    mentosImageTF.localPosition = mentosInitialPosition; mentosImagePosition = mentosInitialPosition;
                }
                isMentosPick = false;
            }
        }
    }
    IEnumerator Win()
    {
        yield return new WaitForSeconds(3f);
        GameController.GC.ShowWinScene("我的天，皇上你干嘛啊！");
    }
    IEnumerator StartLevel10Game()
    {
        // While paused, the loop yields every frame. Otherwise it waits 5 seconds and removes the
        // next food image. Example: FoodImage1 goes after 5 s and FoodImage5 after 25 s, at which
        // point i becomes 6 and the level is lost.
        while(true)
        {
            if (isPause)
            {
                yield return null;
                continue;
            }
            if(i < 6 && !isOver)
            {
                // A wait already under way finishes even if the level ends, so one more food image
                // can disappear after a win before the isOver check stops the loop.
                yield return new WaitForSeconds(5f);
                Destroy(transform.Find("Images/FoodImage" + i).gameObject);
                i++;
                yield return null;
            }
            if(i == 6)
            {
                isLose = true;
                yield break;
            }
            if(isOver)
            {
                yield break;
            }
        }
    }
}
