/*
 * Registers itself as the static QuitPanel.qp and then hides. The object must start active so that
 * Awake runs and sets the reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuitPanel : MonoBehaviour
{
    public static QuitPanel qp;
    public Button yes;
    public Button no;

    private void Awake()
    {
        qp = this;
        gameObject.SetActive(false);
    }
    void Start()
    {

    }

    void Update()
    {

    }
}
