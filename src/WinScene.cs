/*
 * Wires the win panel's retry and next-level buttons, each passing this panel to its
 * GameController handler so that the controller acts on this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinScene : MonoBehaviour
{
    Button retryButton;
    Button nextLevelButton;

    private void Awake()
    {
        retryButton = transform.Find("Buttons/RetryButton").GetComponent<Button>();
        nextLevelButton = transform.Find("Buttons/NextLevelButton").GetComponent<Button>();
    }

    private void Start()
    {
        retryButton.onClick.AddListener(()=> 
        {
            GameController.GC.RetryBtn(this.gameObject);
        });
        nextLevelButton.onClick.AddListener(()=> 
        {
            GameController.GC.NextLevelBtn(this.gameObject);
        });
    }
}
