/*
 * Runs the shop screen's tab bar. SetTab restyles the tab buttons, then hands the chosen tab to
 * the shell's menu switch through RoleAction, BallAction or SceneAction, which also play a click
 * sound. Awake stores the instance in the static field and hides the panel. Start then opens the
 * first tab.
 */
using UnityEngine;
using UnityEngine.UI;

using _Scripts.UI._UIBase;
using _Scripts.CsvDataUtil;

public class ShopPanel : MonoBehaviour
{
    public static ShopPanel sp;

    public Button[] tabBtn;
    public Sprite[] btnSprite;

    public Button left;
    public Button right;
    public Button select;
    public Button selected;
    public Button buy;
    public Button unBuy;

    public GameObject info;

    public Text number;
    public GameObject Rpoint;
    public GameObject Lpoint;
    public GameObject newPoint;

    public Image progress;

    //解锁文字
    public Text textInfo;
    //解锁价格文字
    public Text Buyprice;
    /// <summary>
    /// 未解锁价格文字
    /// </summary>
    public Text unBuyPrice;

    /// <summary>
    /// Starts at -1 so that Start's SetTab(0) is not skipped by the same-tab check.
    /// </summary>
    public int currentTabID = -1;
    #region Monobehavior

    private void Awake()
    {
        sp = this;
        gameObject.SetActive(false);
    }
    public void RoleAction()
    {
        AudioManager.Instance.PlaySound(SoundIds.Ui_click);
        ShellManager.Instance.MenuPassed(E_MenuType.ShopRoleMenu);

    }
    public void BallAction()
    {
        AudioManager.Instance.PlaySound(SoundIds.Ui_click);
        ShellManager.Instance.MenuPassed(E_MenuType.ShopBallMenu);
    }
    public void SceneAction()
    {
        AudioManager.Instance.PlaySound(SoundIds.Ui_click);
        ShellManager.Instance.MenuPassed(E_MenuType.ShopSceneMenu);
    }

    // Use this for initialization
    void Start()
    {
        SetTab(0);
    }

    // Update is called once per frame
    void Update()
    {

    }
    #endregion
    /// <summary>
    /// Does nothing when the tab is already current, so a second tap on the same tab plays no sound
    /// and triggers no menu switch.
    /// </summary>
    public void SetTab(int index)
    {
        if (index == currentTabID)
            return;
        // First resets every tab to its normal look and moves it to the front of the sibling list.
        // Only after that is the chosen tab styled.
        for (int i = 0; i < tabBtn.Length; i++)
        {
            // btnSprite holds two sprites per tab: the even entry is the normal one and the odd
            // entry is the selected one. For example, tab 1 uses btnSprite[2] here and
            // btnSprite[3] when selected.
            tabBtn[i].targetGraphic.gameObject.GetComponent<Image>().sprite = btnSprite[i * 2];
            tabBtn[i].transform.localScale = Vector3.one;
            tabBtn[i].GetComponent<RectTransform>().SetAsFirstSibling();
        }
        tabBtn[index].transform.localScale = new Vector3(1.1f, 1.1f, 1);
        // Being the last sibling, the chosen tab draws over its neighbours, and its 1.1 scale
        // stays visible.
        tabBtn[index].GetComponent<RectTransform>().SetAsLastSibling();
        tabBtn[index].targetGraphic.gameObject.GetComponent<Image>().sprite = btnSprite[index * 2 + 1];
        currentTabID = index;
        // Only indexes 0 to 2 open a shop menu. Any other index is restyled but does not change
        // the menu.
        switch (index)
        {
            case 0:
                RoleAction();
                break;
            case 1:
                BallAction();
                break;
            case 2:
                SceneAction();
                break;
        }
    }
}
