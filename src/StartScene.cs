/*
 * Wires the title screen. Awake finds the start, more-games and production-team buttons. Start
 * routes each click to its GameController handler along with this panel. Update quits the
 * application when Escape is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartScene : MonoBehaviour
{
    Button startButton;
    Button moreGameButton;
    Button productionTeamButton;

    private void Awake()
    {
        startButton = transform.Find("Buttons/StartButton").GetComponent<Button>();
        moreGameButton = transform.Find("Buttons/MoreGameButton").GetComponent<Button>();
        productionTeamButton = transform.Find("Buttons/ProductionTeamButton").GetComponent<Button>();
    }

    private void Start()
    {
        startButton.onClick.AddListener(()=> 
        {
            GameController.GC.StartBtn(this.gameObject);
        });
        moreGameButton.onClick.AddListener(() =>
        {
            GameController.GC.MoreGameBtn(this.gameObject);
        });
        productionTeamButton.onClick.AddListener(()=> 
        { 
            GameController.GC.ProductionTeamBtn(this.gameObject);
        });
    }

    private void Update()
    {
        // On Android, Unity reports the back button as KeyCode.Escape, so that button also quits.
        if (Input.GetKeyDown(KeyCode.Escape) && gameObject.activeInHierarchy)
        {
            Application.Quit();
        }
    }
}
