/*
 * Wires the level-select panel: close hands it to GameController, and
 * GameController.AddButtonListener receives the panel each time it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectLevelScene : MonoBehaviour
{
    Button closeButton;

    private void Awake()
    {
        closeButton = transform.Find("Buttons/CloseButton").GetComponent<Button>();
    }

    private void Start()
    {
        closeButton.onClick.AddListener(()=> 
        {
            GameController.GC.SelectLevelClosedBtn(this.gameObject);
        });
    }

    private void OnEnable()
    {
        GameController.GC.AddButtonListener(this.gameObject);
    }
}
