/*
 * Button handlers for the main menu. They show ads, play UI sounds and open dialogs or switch
 * menus through ShellManager. ShowAD adds 50 to the stored Money in its first callback; its second
 * callback does nothing.
 */
using _Scripts.UI._UIBase;
using UnityEngine;
using UnityEngine.UI;

public class MainUIMenu: MonoBehaviour
{

    void Start()
    {

    }


    void Update()
    {

    }

    public void ShowAD()
    {
        SDK.GetInstence().ShowADVideo(() =>
        {
            int nowMoney = LocalDataManager.GetLocalData(LocalDataType.Money, 0);
            LocalDataManager.SetLocalData(LocalDataType.Money, nowMoney + 50);
        }, ()=>
        {

        });
    }

    public void ShowSetting()
    {
        SDK.ShowAD(ADType.RewardSkin);
        ShellManager.Instance.ShowDialogSetting();
    }

    public void StartAction()
    {
        ShellManager.Instance.SetActiveMenu(E_MenuType.GameMenu);
        SDK.ShowAD(ADType.Interstitial1Avatar);
    }

    public void ShopAction()
    {
        SDK.ShowAD(ADType.BannerShop);
        AudioManager.Instance.PlaySound(SoundIds.Ui_click);
        ShellManager.Instance.SetActiveMenu(E_MenuType.ShopRoleMenu);
    }

    public void RankAction()
    {
        AudioManager.Instance.PlaySound(SoundIds.Ui_open);
        ShellManager.Instance.ShowDialogRank();
    }

    public void InfoAction()
    {
        ShellManager.Instance.ShowDialogInfo();
    }
}
