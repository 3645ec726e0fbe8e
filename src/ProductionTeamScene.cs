using UnityEngine;
using UnityEngine.UI;

public class ProductionTeamScene : MonoBehaviour
{
    Button closeButton;

    private void Awake()
    {
        closeButton = transform.Find("Buttons/CloseButton").GetComponent<Button>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Passes this panel so GameController can close the credits screen it belongs to.
        closeButton.onClick.AddListener(()=> 
        {
            GameController.GC.ProductionTeamClosedBtn(this.gameObject);
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
