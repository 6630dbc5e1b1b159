/*
 * Keeps the top bar in step with the game. It shows the saved money value and refreshes it about
 * every half second, unless the shell sets stopUpdateMoney. Start hooks UpdateActive to the
 * shell's menu-change event, so the back and setting buttons swap on every menu change.
 */
using UnityEngine;
using UnityEngine.UI;

using _Scripts.UI;
using _Scripts.UI._UIBase;

public class TopPanel : MonoBehaviour
{
    //バックボタン
    public GameObject settingBtn;
    public GameObject backBtn;
    //所持金
    public GameObject moneyText;

    float time = 0;
    #region Monobehavior
    // Use this for initialization
    void Start()
    {
        ShellManager.Instance.uaChange += UpdateActive;
        moneyText.GetComponent<Text>().text = LocalDataManager.GetLocalData(LocalDataType.Money, 0).ToString();
    }

    // Update is called once per frame
    void Update()
    {
        if(!ShellManager.Instance.stopUpdateMoney)
        {
            // Time only builds up while updates are allowed, so a pause keeps the partial count.
            time += Time.deltaTime;
            //0.5倍速返回金币
            if (time > 0.5)
            {
                // Resetting to 0 drops any overshoot. A frame ending at 0.52 s starts the next
                // wait from zero.
                time = 0;
                moneyText.GetComponent<Text>().text = LocalDataManager.GetLocalData(LocalDataType.Money, 0).ToString();
            }
        }
    }
    #endregion
    public void BackAction()
    {
        ShellManager.Instance.BackPressed();
    }
    /// <summary>
    /// 购入画面
    /// </summary>
    public void PurchaseAction()
    {
        AudioManager.Instance.PlaySound(SoundIds.Ui_open);


    }
    /// <summary>
    /// 设置画面
    /// </summary>
    public void SettingAction()
    {
        AudioManager.Instance.PlaySound(SoundIds.Ui_open);
        ShellManager.Instance.ShowDialogSetting();
    }

    public void UpdateActive()
    {
        // The setting button shows only on StartMenu. Every other menu shows the back button.
        if (ShellManager.Instance.activeMenu is StartMenu)
        {
            backBtn.SetActive(false);
            settingBtn.SetActive(true);
        }
        else
        {
            backBtn.SetActive(true);
            settingBtn.SetActive(false);
        }
    }
}
