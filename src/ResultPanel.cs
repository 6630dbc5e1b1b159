/*
 * Registers itself as the static ResultPanel.rp and then hides. It holds references to the level,
 * star, gem and bar texts, the continue button, and the win and lose objects. It must start active
 * so that Awake sets the reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultPanel : MonoBehaviour
{
    public static ResultPanel rp;
    public Text level;
    public Text starNum;
    public Text gemNum;
    public Text barText;
    public Button conbtn;
    public Image se;
    public GameObject loseObj;
    public GameObject winObj;

    private void Awake()
    {
        rp = this;
        gameObject.SetActive(false);
    }

    void Start()
    {

    }

    void Update()
    {

    }
    public void CloseAction()
    {
    }

    private void FinalClose()
    {
    }
}
