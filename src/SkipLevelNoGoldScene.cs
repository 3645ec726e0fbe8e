/*
 * Wires the panel for skipping a level without gold: close hides it through CloseScene and then
 * calls playOnClik, and the skip button passes this panel to SkipLevelNoGoldBtn.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkipLevelNoGoldScene : MonoBehaviour
{
    Button closeButton;
    Button skipLevelNoGoldButton;
    private void Awake()
    {
        closeButton = transform.Find("Buttons/CloseButton").GetComponent<Button>();
        skipLevelNoGoldButton = transform.Find("Buttons/SkipLevelNoGoldButton").GetComponent<Button>();
    }
    // Start is called before the first frame update
    void Start()
    {
        // Both listeners capture this panel so that GameController acts on the object that was
        // clicked.
        closeButton.onClick.AddListener(() =>
        {
            GameController.GC.CloseScene(this.gameObject);
            GameController.GC.playOnClik();
        });
        skipLevelNoGoldButton.onClick.AddListener(() =>
        {
            GameController.GC.SkipLevelNoGoldBtn(this.gameObject);
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
