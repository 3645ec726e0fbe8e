/*
 * Holds the more-games panel: its close button hands this panel to
 * GameController.MoreGameClosedBtn, and each of Open1 to Open4 opens one fixed web page through
 * Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoreGameScene : MonoBehaviour
{
    Button closeButton;

    private void Awake()
    {
        closeButton = transform.Find("Buttons/CloseButton").GetComponent<Button>();
    }
    // Start is called before the first frame update
    void Start()
    {
        // The lambda captures this panel so GameController knows which object to close.
        closeButton.onClick.AddListener(() =>
        {
            GameController.GC.MoreGameClosedBtn(this.gameObject);
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Open1()
    {
        Application.OpenURL("https://m.3839.com/a/96752.htm");
    }
    public void Open2()
    {
        Application.OpenURL("https://m.3839.com/a/100113.htm");
    }
    public void Open3()
    {
        Application.OpenURL("https://m.3839.com/a/108837.htm");
    }
    public void Open4()
    {
        Application.OpenURL("https://m.3839.com/a/109034.htm");
    }
}
