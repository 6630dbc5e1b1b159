/*
 * Runs the end-of-match result screen. Set places the chosen role model under the shop root, plays
 * the win or lose sound and animation, and saves the previous exp, rank, money and fake rank.
 * UpdateInfo then draws the exp bar for that previous rank. ShowAddExp works out the new rank and
 * starts addExp, which animates the bar, goes through a rank-up if there is one, and then runs the
 * money count-up. Every label is written both here and on the shared ResultPanel.rp. Init and
 * AdDone read fields that those steps fill in, so Set has to run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using _Scripts.CsvData;
using _Scripts.CsvDataUtil;
using _Scripts.UI._UIBase;
using Object = UnityEngine.Object;


/// <summary>
/// Ranks come in groups of three by id (tiers I, II and III). The "% 3" and "/ 3" in UpdateInfo and
/// ShowAddExp depend on this grouping.
/// </summary>
public class DialogResult : UIDialog {
    /// <summary>
    /// 获胜或者失败的数值显示
    /// </summary>
    public UILabel labelNum;

    /// <summary>
    /// 文字信息
    /// </summary>
    public UILabel labelInfo;

    /// <summary>
    /// 经验的显示条
    /// </summary>
    public Image spriteExp;

    /// <summary>
    /// 段位名字的显示
    /// </summary>
    public UILabel labelName;

    /// <summary>
    /// 获胜的对象
    /// </summary>
    public GameObject winObj;

    /// <summary>
    /// 失败的时候的对象
    /// </summary>
    public GameObject loseObj;

    /// <summary>
    /// 显示等级的label
    /// </summary>
    public UILabel labelLevel;

    /// <summary>
    /// 星星的显示
    /// </summary>
    public UISprite[] star;

    /// <summary>
    /// 等级显示的物体
    /// </summary>
    public GameObject[] levelObj;

    /// <summary>
    /// 灰色的背景
    /// </summary>
    public GameObject grayObj;

    /// <summary>
    /// 白色的
    /// </summary>
    public GameObject whiteObj;

    /// <summary>
    /// 上面的货币的物体
    /// </summary>
    public GameObject upObj;

    /// <summary>
    /// 上面的文字滚动
    /// </summary>
    public UILabel upLabelMoney;

    /// <summary>
    /// 右面的钱
    /// </summary>
    public GameObject rightMoneyObj;

    /// <summary>
    /// 文字滚动的
    /// </summary>
    public UILabel rightLabelMoney;

    /// <summary>
    /// 右面的动画
    /// </summary>
    public GameObject[] rightMoneyAnim;

    /// <summary>
    /// 胜利的庆祝特效
    /// </summary>
    public GameObject fxObj;

    /// <summary>
    /// 假的排名
    /// </summary>
    public GameObject fakeRankObj;

    /// <summary>
    /// 假排名的几个格子
    /// </summary>
    public GameObject[] fakeRankItem;

    /// <summary>
    /// 段位的标记
    /// </summary>
    public UISprite rankLogo;

    /// <summary>
    /// 星星的物体
    /// </summary>
    public GameObject starObj;

    /// <summary>
    /// 角色的对象
    /// </summary>
    private GameObject roleObj;

    /// <summary>
    /// 角色的影子
    /// </summary>
    private CharacterShadowTest shadow;

    /// <summary>
    /// 动画的控制
    /// </summary>
    private Animator animator;

    /// <summary>
    /// 是胜利还是失败了
    /// </summary>
    private bool _isWin;

    /// <summary>
    /// 评价了游戏没
    /// </summary>
    private bool _isRate;

    /// <summary>
    /// 之前的排名
    /// </summary>
    private int preFakeRank;

    /// <summary>
    /// 获取当前的角色
    /// </summary>
    private int roleNum;

    /// <summary>
    /// Leaderboard nodes from fakeRankManager.GetRankList. They are fetched again on every
    /// UpdateInfo call.
    /// </summary>
    private List<RankNode> nodeList;

    /// <summary>
    /// 需要达到的经验
    /// </summary>
    private float aimExp;

    /// <summary>
    /// 阶
    /// </summary>
    private string stepName;

    /// <summary>
    /// 显示动画的默认位置
    /// </summary>
    private Vector3 defPos = Vector3.zero;

    /// <summary>
    /// Vertical step between fake rank rows in MoveRank. Row offsets are multiples of it, so the
    /// third moved item goes to -2 * 120 = -240.
    /// </summary>
    private int h = 120;

    /// <summary>
    /// 是否升级了
    /// </summary>
    private bool isLevelUp;

    /// <summary>
    /// 之前的经验.
    /// </summary>
    private int preExp;

    /// <summary>
    /// 之前的经验等级.
    /// </summary>
    private Rank preRank;

    /// <summary>
    /// 之前的最大经验
    /// </summary>
    private int preExpMax;

    /// <summary>
    /// 之前的钱
    /// </summary>
    private int preMoney;

    /// <summary>
    /// 当前的经验
    /// </summary>
    private int nowExp;

    /// <summary>
    /// 当前的经验等级
    /// </summary>
    private Rank nowRank;

    /// <summary>
    /// 当前的最大经验值
    /// </summary>
    private int nowExpMax;

    /// <summary>
    /// 当前的排名
    /// </summary>
    private int nowFakeRank;

    /// <summary>
    /// 是否已经达到最大值了
    /// </summary>
    private bool isMax;

    /// <summary>
    /// 双倍积分
    /// </summary>
    private bool isDouble;

    /// <summary>
    /// 获取显示的动画的名字
    /// </summary>
    /// <returns></returns>
    private string getShowName() {
        // Random.Range with ints excludes the upper bound, so the index is always a valid one, as
        // long as cheerAct is not empty.
        int index = UnityEngine.Random.Range(0, CsvUtils.GetRole(roleNum).cheerAct.Length);
        int num = CsvUtils.GetRole(roleNum).cheerAct[index];
        // The cheer number is formatted to two digits, so 3 becomes "03" and 12 stays "12".
        return MyAnimationName.Win +
               num.ToString("00");
    }

    /// <summary>
    /// 设置结算界面的显示
    /// </summary>
    /// <param name="isWin">是不是胜利</param>
    public void Set(bool isWin) {
        // The win flag is kept so that AdDone can report the result to the status manager later.
        _isWin = isWin;
        // WaitForSeconds and Time.deltaTime both use scaled time. At a time scale of 0, every
        // coroutine in this dialog would stall.
        Time.timeScale = 1;
        GameCamera.Instance.CameraBehaviour.SwitchEnd();
        GameManager.Instance.HideAllActor();
        shadow = GameManager.Instance.shopRoot.GetComponent<CharacterShadowTest>();
        roleNum = LocalDataManager.GetInventoryId(E_InventoryType.Role);
        // The "as" cast gives null if the loaded asset is not a GameObject. The next line would
        // then throw.
        roleObj = Instantiate(Resources.Load("Actor/" + CsvUtils.GetRole(roleNum).resource)) as GameObject;
        roleObj.transform.parent = GameManager.Instance.shopRoot;
        // defPos is zero, so the model sits at the origin of shopRoot.
        roleObj.transform.localPosition = defPos;
        roleObj.transform.localScale = HelpUtil.GetActorScale(CsvUtils.GetRole(roleNum).modelType);
        animator = roleObj.GetComponentInChildren<Animator>();
        GameManager.Instance.SetActorSkin(roleObj, false);
        shadow.Show();
        AudioManager.Instance.StopSound(SoundIds.Bgm_game);
        AudioManager.Instance.PlaySound(SoundIds.Bgm_gameover);

        if (isWin) {
            SDK.ShowAD(ADType.Dialog);
            AudioManager.Instance.PlaySound(SoundIds.Game_win);
            animator.Play(getShowName());
            // A win shows rankAdd from GameManager's current rank data. A loss shows
            // loseGameAddExp instead.
            labelNum.text = "+" + GameManager.Instance.rankData.rankAdd;
            ResultPanel.rp.starNum.text = "+" + GameManager.Instance.rankData.rankAdd;
            loseObj.SetActive(false);
            // Every win adds one to the counter stored under FiveWin.
            int num = LocalDataManager.GetLocalData(LocalDataType.FiveWin, 0);
            num++;
            LocalDataManager.SetLocalData(LocalDataType.FiveWin, num);
            // The celebration effect stays on only when the quality setting allows effects.
            if (!QualityManager.isShowFx()) {
                fxObj.SetActive(false);
            }
        } else {
            SDK.ShowAD(ADType.Default);
            AudioManager.Instance.PlaySound(SoundIds.Game_lose);
            labelNum.text = "+" + GameManager.Instance.loseGameAddExp;
            ResultPanel.rp.starNum.text = "+" + GameManager.Instance.loseGameAddExp;
            winObj.SetActive(false);
            fxObj.SetActive(false);
        }

        // These previous values are the starting point. The bar animates from them to the stored
        // values that ShowAddExp reads.
        preExp = GameManager.Instance.exp;
        preRank = GameManager.Instance.rankData;
        preMoney = LocalDataManager.GetLocalData(LocalDataType.Money, 0);
        preFakeRank = GameManager.Instance.currentRank;
        upLabelMoney.text = preMoney.ToString();

        // UpdateInfo must come after the values above are saved, because it reads preRank and
        // preExp.
        UpdateInfo();

        StartCoroutine(InitMoneyAnim());
    }

    /// <summary>
    /// 初始化钱的动画的位置
    /// </summary>
    /// <returns></returns>
    private IEnumerator InitMoneyAnim() {
        // Each coin tween ends at upObj's position relative to the coin's parent. For example,
        // upObj at (0,300) with the parent at (200,100) gives to = (-200,200).
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < rightMoneyAnim.Length; i++) {
            rightMoneyAnim[i].GetComponent<TweenPosition>().to = upObj.transform.localPosition -
                                                                 rightMoneyAnim[i].transform.parent
                                                                     .transform.localPosition;
        }
    }

    /// <summary>
    /// 更新信息
    /// </summary>
    private void UpdateInfo() {
        // DateTime ticks are 100-nanosecond units. Dividing by rankRefreshTime and subtracting the
        // stored RankTime gives the number of refresh periods that have passed.
        int serverTime = (int)(DateTime.Now.Ticks / HelpUtil.rankRefreshTime) -
                         LocalDataManager.GetLocalData(LocalDataType.RankTime, 0);
        nodeList = GameManager.Instance.fakeRankManager.GetRankList(serverTime);
        nowFakeRank = GameManager.Instance.fakeRankManager.GetPlayerRank();
        // Ids 1, 2 and 3 map to tiers 0, 1 and 2, and id 4 starts again at 0. GetLevel turns the
        // tier into I, II or III.
        int step = (preRank.id - 1) % 3;

        labelName.text = GetLevel(step, preRank.stepName);
        ResultPanel.rp.level.text = GetLevel(step, preRank.stepName);

        // If there is no next rank, the previous rank is the top one. The bar is shown full with
        // the raw exp total, and the exp animation is skipped.
        if (CsvUtils.GetRank(preRank.id + 1) == null) {
            ResultPanel.rp.barText.text = LocalDataManager.GetLocalData(LocalDataType.Exp, 0).ToString();
            labelInfo.text = LocalDataManager.GetLocalData(LocalDataType.Exp, 0).ToString();
            spriteExp.fillAmount = 1;
            ShowAddFakeRank();
        } else {
            // The bar measures progress inside the current rank. With rankExp 100, next rank 250
            // and preExp 160, the span is 150, the fill is 0.4 and the label reads "60/150".
            preExpMax = CsvUtils.GetRank(preRank.id + 1).rankExp - preRank.rankExp;
            spriteExp.fillAmount = (float)(preExp - preRank.rankExp) / preExpMax;
            labelInfo.text = (preExp - preRank.rankExp) + "/" + preExpMax;
            ResultPanel.rp.barText.text = (preExp - preRank.rankExp) + "/" + preExpMax;
            ShowAddExp();
        }
    }

    /// <summary>
    /// 显示增加的经验
    /// </summary>
    private void ShowAddExp() {
        // The new rank is looked up from the stored exp total, not from GameManager.exp.
        nowExp = LocalDataManager.GetLocalData(LocalDataType.Exp, 0);
        nowRank = CsvUtils.GetRankByScore(nowExp);
        // level is the tier inside a group and rankLogoNum is the group itself. For id 5, level is
        // 1 and the logo index is 1.
        int level = (nowRank.id - 1) % 3;
        int rankLogoNum = (nowRank.id - 1) / 3;


        if (nowRank.id > preRank.id) {
            isLevelUp = true;
            // The award is saved to storage now. The visible count-up only runs later in addExp,
            // so Init skipping the animation does not lose the money.
            AddMoneyData();
            // Stars up to the current tier get the first sprite name and the rest get the second.
            // All stars start hidden.
            for (int i = 0; i < 3; i++) {
                if (i <= level) {
                    star[i].spriteName = "xingxing";
                } else {
                    star[i].spriteName = "xingxingan";
                }

                star[i].gameObject.SetActive(false);
            }

            // Only the levelObj entry that matches the new tier stays active.
            for (int i = 0; i < 3; i++) {
                if (i == level) {
                    levelObj[i].SetActive(true);
                } else {
                    levelObj[i].SetActive(false);
                }
            }

            labelLevel.text = nowRank.stepName;

            ResultPanel.rp.level.text = nowRank.stepName;

            // The logo is resized to its sprite and moved to a height that depends on its group.
            rankLogo.spriteName = HelpUtil.GetRankLogoName(rankLogoNum);
            rankLogo.MakePixelPerfect();
            rankLogo.transform.localPosition = new Vector3(0, (int)HelpUtil.GetRankLogoHight(rankLogoNum), 0);
        } else {
            isLevelUp = false;
        }

        // The tier-suffixed name is stored here but only put on screen once the bar has filled in
        // addExp.
        stepName = GetLevel(level, nowRank.stepName);

        // At the top rank, aimExp is 1 and the label counts up the total exp instead of showing
        // "x/max".
        if (CsvUtils.GetRank(nowRank.id + 1) == null) {
            aimExp = 1;
            isMax = true;
        } else {
            isMax = false;
            // Example: nowRank.rankExp 250, next rank 450 and nowExp 310 give nowExpMax 200 and
            // aimExp 0.3.
            nowExpMax = CsvUtils.GetRank(nowRank.id + 1).rankExp - nowRank.rankExp;
            aimExp = (float)(nowExp - nowRank.rankExp) / nowExpMax;
        }

        StartCoroutine(addExp());
    }

    /// <summary>
    /// 增加经验
    /// </summary>
    /// <returns></returns>
    private IEnumerator addExp() {
        // The bar starts from its current fill and grows by one full bar per second of deltaTime.
        float time = spriteExp.fillAmount;
        if (isLevelUp) {
            // On a rank-up, the old bar fills to the end first. After a one-second pause the rank
            // name changes and the bar resets to 0 before filling toward aimExp.
            while (time < 1) {
                time += Time.deltaTime;
                spriteExp.fillAmount = time;
                labelInfo.text = (int)(preExpMax * time) + "/" + preExpMax;
                ResultPanel.rp.barText.text = (int)(preExpMax * time) + "/" + preExpMax;
                yield return null;
            }

            yield return new WaitForSeconds(1);
            labelName.text = stepName;
            ResultPanel.rp.level.text = stepName;
            time = 0;
            spriteExp.fillAmount = time;
            labelInfo.text = "0/" + nowExpMax;
            ResultPanel.rp.barText.text = "0/" + nowExpMax;
        }

        // With aimExp 0.3, this loop takes about 0.3 seconds. The label shows the truncated value
        // of span times fill.
        while (time < aimExp) {
            time += Time.deltaTime;
            spriteExp.fillAmount = time;
            if (isMax) {
                labelInfo.text = ((int)(nowExp * time)).ToString();
                ResultPanel.rp.barText.text = ((int)(nowExp * time)).ToString();
            } else {
                labelInfo.text = (int)(nowExpMax * time) + "/" + nowExpMax;
                ResultPanel.rp.barText.text = (int)(nowExpMax * time) + "/" + nowExpMax;
            }

            yield return null;
        }

        // time can pass aimExp by up to one frame's deltaTime, and the labels were truncated.
        // These lines set the exact final values.
        if (isMax) {
            labelInfo.text = nowExp.ToString();
            ResultPanel.rp.barText.text = nowExp.ToString();
        } else {
            labelInfo.text = (nowExp - nowRank.rankExp) + "/" + nowExpMax;
            ResultPanel.rp.barText.text = (nowExp - nowRank.rankExp) + "/" + nowExpMax;
            spriteExp.fillAmount = aimExp;
        }

        // The money count-up only happens after a rank-up, which matches AddMoneyData being called
        // only in that case.
        if (isLevelUp) {
            AddMoney();
        }

        ShowAddFakeRank();
    }

    /// <summary>
    /// 显示排名的变化
    /// </summary>
    private void ShowAddFakeRank() {
    }

    /// <summary>
    /// 显示排名上升，假的
    /// </summary>
    /// <returns></returns>
    private IEnumerator MoveRank() {
        yield return new WaitForSeconds(0.1f);
        // Alpha is reset to 1 here because the fade at the end leaves it at 0.
        fakeRankObj.GetComponent<UIWidget>().alpha = 1;
        fakeRankObj.SetActive(true);
        yield return new WaitForSeconds(1);
        // Item 5 springs to the top slot and items 2 to 4 each move down one to three rows.
        SpringPosition.Begin(fakeRankItem[5], Vector3.zero, 5);
        SpringPosition.Begin(fakeRankItem[2], new Vector3(0, -h, 0), 5);
        SpringPosition.Begin(fakeRankItem[3], new Vector3(0, -2 * h, 0), 5);
        SpringPosition.Begin(fakeRankItem[4], new Vector3(0, -3 * h, 0), 5);

        yield return new WaitForSeconds(1);
        for (int i = 2; i <= 4; i++) {
            // Items 2, 3 and 4 are relabelled with nowFakeRank + 1, + 2 and + 3.
            fakeRankItem[i].GetComponent<RankItem>().ChangeRank(nowFakeRank - 1 + i);
        }

        yield return new WaitForSeconds(2);
        // The panel fades from alpha 1 to 0 over about one second.
        float time = 1;
        while (time > 0) {
            time -= Time.deltaTime;
            fakeRankObj.GetComponent<UIWidget>().alpha = time;
            yield return null;
        }
    }

    /// <summary>
    /// 增加钱数据
    /// </summary>
    private void AddMoneyData() {
        // The rank's award is added directly to the stored money total.
        int awardNum = nowRank.award;
        int money = LocalDataManager.GetLocalData(LocalDataType.Money, 0);
        LocalDataManager.SetLocalData(LocalDataType.Money, money + awardNum);
    }

    /// <summary>
    /// 增加钱
    /// </summary>
    private void AddMoney() {
        StartCoroutine(ShowAddMoney());
    }

    private IEnumerator ShowAddMoney() {
        // The count-up steps by a tenth of the award (at least 1) and the label is then set to the
        // exact total, so rounding never shows. An award of 255 gives steps of 25 over 10 ticks,
        // reaching 250, and the last line shows 255.
        int everyItemNum = Math.Max(1, nowRank.award / 10);
        int looptime = nowRank.award / everyItemNum;
        ResultPanel.rp.gemNum.text = "+" + nowRank.award;
        rightLabelMoney.text = "+" + nowRank.award;
        // The top money tween is reset and played forward so that it pulses while the number
        // counts up.
        upObj.GetComponent<UITweener>().enabled = true;
        upObj.GetComponent<UITweener>().ResetToBeginning();
        upObj.GetComponent<UITweener>().PlayForward();
        rightMoneyObj.SetActive(true);
        for (int i = 0; i < rightMoneyAnim.Length; i++) {
            rightMoneyAnim[i].SetActive(true);
        }

        // The first step waits 0.6 seconds and each later one waits 0.2 seconds, so 10 steps take
        // 2.4 seconds.
        for (int i = 1; i <= looptime; i++) {
            if (i == 1) {
                yield return new WaitForSeconds(0.6f);
            } else {
                yield return new WaitForSeconds(0.2f);
            }

            upLabelMoney.text = (preMoney + i * everyItemNum).ToString();
        }

        upLabelMoney.text = (preMoney + nowRank.award).ToString();

        for (int i = 0; i < rightMoneyAnim.Length; i++) {
            rightMoneyAnim[i].SetActive(false);
        }

        // The scale is restored and the tween turned off, so the money display ends at rest.
        upObj.transform.localScale = Vector3.one;
        upObj.GetComponent<UITweener>().enabled = false;
    }

    /// <summary>
    /// 获取等级
    /// </summary>
    /// <param name="level"></param>
    /// <param name="str"></param>
    /// <returns></returns>
    private string GetLevel(int level, string str) {
        // Tier 0 adds " I", tier 1 adds " II", and any other value, negatives included, adds "
        // III". For example, tier 1 on "Gold" gives "Gold II".
        switch (level) {
            case 0:
                str += " I";
                break;
            case 1:
                str += " II";
                break;
            default:
                str += " III";
                break;
        }

        return str;
    }

    /// <summary>
    /// 很多的初始化
    /// </summary>
    public void Init() {
        // Stops the bar, star and money coroutines and jumps every display to its final value.
        StopAllCoroutines();
        fakeRankObj.SetActive(false);
        // nowRank stays null when UpdateInfo took the top-rank path without calling ShowAddExp. In
        // that case the bar and label values are left as they are.
        if (nowRank != null && isLevelUp) {
            upLabelMoney.text = (preMoney + nowRank.award).ToString();
        }

        upObj.transform.localScale = Vector3.one;
        upObj.GetComponent<UITweener>().enabled = false;
        for (int i = 0; i < rightMoneyAnim.Length; i++) {
            rightMoneyAnim[i].SetActive(false);
        }

        if (nowRank != null) {
            labelName.text = stepName;
            ResultPanel.rp.level.text = stepName;
            labelInfo.text = isMax ? nowExp.ToString() : (nowExp - nowRank.rankExp) + "/" + nowExpMax;
            ResultPanel.rp.barText.text = isMax ? nowExp.ToString() : (nowExp - nowRank.rankExp) + "/" + nowExpMax;
            spriteExp.fillAmount = aimExp;
        }
    }

    /// <summary>
    /// 双倍积分
    /// </summary>
    public void DoubleAction() {
    }

    #region base

    private void OnEnable() {
        // The continue button on the shared panel closes this dialog. From here on, spriteExp
        // points at the panel's bar, so every fill update drives that image.
        ResultPanel.rp.conbtn.onClick.AddListener(CloseAction);
        spriteExp = ResultPanel.rp.se;
    }

    /// <summary>
    /// 广告播放完成之后
    /// </summary>
    private void AdDone() {
        Debug.Log("final close");
        // Reports the result, then makes the reached rank, exp and money the new baseline before
        // running UpdateInfo again.
        GameManager.Instance.statusManager.ResultGame(_isWin);
        StopAllCoroutines();
        if (nowRank != null) {
            preRank = nowRank;
            preExp = nowExp;
            preMoney = LocalDataManager.GetLocalData(LocalDataType.Money, 0);
        }

        // The current fake rank becomes the previous one, so the next comparison starts from it.
        preFakeRank = nowFakeRank;
        UpdateInfo();
        whiteObj.SetActive(false);
        grayObj.SetActive(true);
        StartCoroutine(addStar());
    }


    /// <summary>
    /// 加星星
    /// </summary>
    /// <returns></returns>
    private IEnumerator addStar() {
        // The labels count from rankAdd + 1 to 2 * rankAdd, one step per tween duration. With
        // rankAdd 3 they show +4, +5 and +6. With 0 or less, the loop does not run.
        int num = GameManager.Instance.rankData.rankAdd;
        starObj.GetComponent<UITweener>().enabled = true;
        starObj.GetComponent<UITweener>().ResetToBeginning();
        starObj.GetComponent<UITweener>().PlayForward();
        float dur = starObj.GetComponent<UITweener>().duration;
        for (int i = 1; i <= num; i++) {
            yield return new WaitForSeconds(dur);
            ResultPanel.rp.starNum.text = "+" + (num + i);
            labelNum.text = "+" + (num + i);
        }

        // Scale and tween are reset the same way as in ShowAddMoney, so the star ends at rest.
        starObj.transform.localScale = Vector3.one;
        starObj.GetComponent<UITweener>().enabled = false;
    }


    public override void CloseAction() {
        AudioManager.Instance.StopSound(SoundIds.Bgm_gameover);
        AudioManager.Instance.PlaySound(SoundIds.Ui_click);
        // FinalClose runs as the callback of the black transition, so the teardown is hidden
        // behind it.
        ShellManager.Instance.PlayBlack(FinalClose);
        Debug.Log("close action");
    }

    /// <summary>
    /// 关闭了
    /// </summary>
    private void FinalClose() {
        ShellManager.Instance.isEndGame = true;
        // The model spawned in Set is destroyed before the dialog closes and the start menu is
        // shown.
        Object.Destroy(roleObj);
        Close();
        ShellManager.Instance.SetActiveMenu(E_MenuType.StartMenu);
        Debug.Log("final close");
        // The shared result panel is hidden last, after the menu has been switched.
        ResultPanel.rp.gameObject.SetActive(false);
    }

    private void CompleteMethod(bool completed, string advertiser) {
        // Only a completed ad snaps the screen to its final state through Init.
        if (completed) {
            Init();
        }
    }

    #endregion
}
