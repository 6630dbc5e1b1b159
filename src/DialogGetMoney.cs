/*
 * Shows the ad reward from the global table as "+N". On disable, the top bar's money updates
 * again.
 */
using UnityEngine.UI;
using _Scripts.CsvDataUtil;
using _Scripts.UI._UIBase;

/// <summary>
/// 看完视频得到的金币；关掉后顶栏的钱继续刷新
/// </summary>
public class DialogGetMoney : UIDialog
{
    public Text labelMoney;

    public void Set()
    {
        labelMoney.text = "+" + GlobalCsv.Get().diaCountAD;
    }

    void OnDisable()
    {
        ShellManager.Instance.stopUpdateMoney = false;
    }
}
