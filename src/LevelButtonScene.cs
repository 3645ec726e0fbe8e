/*
 * Wires the in-level button bar to GameController. Awake finds the gold, skip, hint and pause
 * buttons and the gold text under Buttons. Start calls UpdateGoldText(0) and then routes each
 * button's click to its GameController handler, so GameController.GC must already exist when Start
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButtonScene : MonoBehaviour
{
    Button goldPlusButton;
    /// <summary>
    /// It is static, so each Awake replaces it with the text of the latest instance.
    /// </summary>
    public static Text goldText;
    Button skipLevelButton;
    Button hintButton;
    Button pauseButton;
    private void Awake()
    {
        goldPlusButton = transform.Find("Buttons/GoldPlusButton").GetComponent<Button>();
        goldText = transform.Find("Buttons/GoldPlusButton/GoldText").GetComponent<Text>();
        skipLevelButton = transform.Find("Buttons/SkipLevelButton").GetComponent<Button>();
        hintButton = transform.Find("Buttons/HintButton").GetComponent<Button>();
        pauseButton = transform.Find("Buttons/PauseButton").GetComponent<Button>();
    }
    // Start is called before the first frame update
    void Start()
    {
        GameController.GC.UpdateGoldText(0);
        goldPlusButton.onClick.AddListener(GameController.GC.GoldPlusBtn);
        skipLevelButton.onClick.AddListener(GameController.GC.SkipLevelBtn);
        hintButton.onClick.AddListener(GameController.GC.HintBtn);
        pauseButton.onClick.AddListener(GameController.GC.PauseBtn);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
