/*
 * Wires the pause panel's three buttons, each passing this panel to GameController: close hides it
 * through CloseScene and then calls playOnClik, retry calls RetryBtn, and select-level calls
 * SelectLevelBtn.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseScene : MonoBehaviour
{
    Button closeButton;
    Button retryButton;
    Button selectLevelButton;

    private void Awake()
    {
        closeButton = transform.Find("Buttons/CloseButton").GetComponent<Button>();
        retryButton = transform.Find("Buttons/RetryButton").GetComponent<Button>();
        selectLevelButton = transform.Find("Buttons/SelectLevelButton").GetComponent<Button>();
    }

    /// <summary>
    /// Listeners are added in Start, after Awake has found the buttons.
    /// </summary>
    private void Start()
    {
        closeButton.onClick.AddListener(() =>
        {
            GameController.GC.CloseScene(this.gameObject);
            GameController.GC.playOnClik();
        });
        retryButton.onClick.AddListener(() =>
        {
            GameController.GC.RetryBtn(this.gameObject);
        });
        selectLevelButton.onClick.AddListener(() =>
        {
            GameController.GC.SelectLevelBtn(this.gameObject);
        });
    }
}
