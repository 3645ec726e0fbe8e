/*
 * Wires the skip-level panel: close hides it through CloseScene and then calls playOnClik, and the
 * skip button passes this panel to GameController.SkipLevelBtn.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkipLevelScene : MonoBehaviour
{
    Button closeButton;
    Button skipLevelButton;

    private void Awake()
    {
        closeButton = transform.Find("Buttons/CloseButton").GetComponent<Button>();
        skipLevelButton = transform.Find("Buttons/SkipLevelButton").GetComponent<Button>();
    }

    private void Start()
    {
        closeButton.onClick.AddListener(()=> 
        {
            GameController.GC.CloseScene(this.gameObject);
            GameController.GC.playOnClik();
        });
        skipLevelButton.onClick.AddListener(()=> 
        {
            GameController.GC.SkipLevelBtn(this.gameObject);
        });
    }
}
