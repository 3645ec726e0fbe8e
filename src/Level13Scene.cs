/*
 * Drives a chat-style level: each non-empty send fills the next of five player text boxes and
 * shows the matching image, and a sixth send only shows a sixth image. The buttons forward to
 * GameController.GC.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level13Scene : MonoBehaviour {

    public InputField playerInput;
    /// <summary>
    /// count is the next 1-based slot. At 7 all slots are used and later sends only clear the
    /// input.
    /// </summary>
    int count = 1;

    public void SendButton()
    {
        if(count == 7)
        {
            playerInput.text = string.Empty;
            return;
        }

        if(playerInput.text != null && playerInput.text != string.Empty)
        {
            if(count == 6)
            {
                transform.Find("Images/UglyImage" + count).gameObject.SetActive(true);
                playerInput.text = string.Empty;
                count++;
            }
            if (count <= 5)
            {
                string text = playerInput.text;
                playerInput.text = string.Empty;
                transform.Find("Images/PlayerText" + count).GetComponent<Text>().text = text;
                transform.Find("Images/UglyImage" + count).gameObject.SetActive(true);
                count++;
            }
        }
        GameController.GC.playOnClik();
    }
    public void OKButton()
    {
        GameController.GC.GoldPlusBtn();
        playerInput.text = string.Empty;
    }

    public void WinButton()
    {
        GameController.GC.ShowWinScene("好啊，皇上，你到底有多少事情瞒着我！");
    }
}
