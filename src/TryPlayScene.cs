/*
 * Wires the try-play panel: close hides it through CloseScene and then calls playOnClik, and the
 * try-play button hands this panel to GameController.TryPlayBtn.
 */
using UnityEngine;
using UnityEngine.UI;

public class TryPlayScene : MonoBehaviour
{
    Button closeButton;
    Button tryPlayButton;

    private void Awake()
    {
        closeButton = transform.Find("Buttons/CloseButton").GetComponent<Button>();
        tryPlayButton = transform.Find("Buttons/TryPlayButton").GetComponent<Button>();
    }

    /// <summary>
    /// Runs after Awake, so both button references are already set.
    /// </summary>
    private void Start()
    {
        closeButton.onClick.AddListener(()=> 
        {
            GameController.GC.CloseScene(this.gameObject);
            GameController.GC.playOnClik();
        });
        tryPlayButton.onClick.AddListener(()=> 
        {
            GameController.GC.TryPlayBtn(this.gameObject);
        });
    }
}
