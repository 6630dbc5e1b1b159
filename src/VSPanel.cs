using UnityEngine;
using UnityEngine.UI;
using _Scripts.UI._UIBase;
using _Scripts.CsvDataUtil;

using _Scripts.UI;

public class VSPanel : MonoBehaviour
{
    public static VSPanel vsp;
    /// <summary>
    /// 五位玩家顺序マーク
    /// </summary>
    public GameObject fiveObj;
    /// <summary>
    /// 时间、版本
    /// </summary>
    public GameObject timeObj;
    //手势提示
    public GameObject handObj;
    /// <summary>
    /// 判定结果
    /// </summary>
    public GameObject conObj;
    public Image playerIcon;
    /// <summary>
    /// 対戦相手
    /// </summary>
    public Image opIcon;
    /// <summary>
    /// 名前
    /// </summary>
    public Text opName;
    /// <summary>
    /// 回合数
    /// </summary>
    public Text Tur;

    #region Monobehavior
    private void Awake()
    {
        // Static reference set before the panel hides itself; Start runs only when the panel is
        // first activated, so vsp is usable before that.
        vsp = this;
        gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    #endregion

}
