/*
 * Screen navigation hub. Awake finds every ShellMenu beneath it, keeps TopMenu apart, registers
 * the rest by class name and collects the headers. Switch exits the old menu, swaps headers only
 * when headerIndex differs, enters the new menu and fires uaChange. SetActiveMenu records a back
 * history that BackPressed pops, while MenuPassed switches without recording. The class also opens
 * the dialogs and runs the half-second black overlay coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace _Scripts.UI._UIBase
{
    /// <summary>
    /// 管理所有界面、头部和弹窗（都是它的子物体）；开始时进入顶栏和开始界面
    /// </summary>
    public class ShellManager : MonoBehaviour
    {
        public static ShellManager Instance;

        public Dictionary<E_MenuType, ShellMenu> menuMap = new Dictionary<E_MenuType, ShellMenu>();
        public ShellMenu activeMenu;
        /// <summary>
        /// 每次切换界面
        /// </summary>
        public Action uaChange;
        public bool isEndGame;
        public bool stopUpdateMoney;

        public DialogSetting dialogSetting;
        public RankPanel rankPanel;
        public UnlockItem unlockItem;
        public UIDialog dialogInfo;
        public DialogScore dialogScore;
        public DialogScoreInGame dialogScoreInGame;
        public DialogGetMoney dialogGetMoney;
        public DialogResult dialogResult;
        public GameObject black;

        ShellHeader[] headers;
        TopMenu topMenu;
        /// <summary>
        /// 返回时回到的界面
        /// </summary>
        Stack<ShellMenu> history = new Stack<ShellMenu>();

        void Awake()
        {
            Instance = this;
            foreach (ShellMenu menu in GetComponentsInChildren<ShellMenu>(true))
            {
                if (menu is TopMenu)
                {
                    topMenu = (TopMenu)menu;
                }
                else
                {
                    // A menu's class name must equal an E_MenuType name, or Enum.Parse throws; for
                    // example, ShopBallMenu maps to E_MenuType.ShopBallMenu. Two menus of the same
                    // class leave only the later one registered.
                    menuMap[(E_MenuType)Enum.Parse(typeof(E_MenuType), menu.GetType().Name)] = menu;
                }
            }
            // ShellMenu.headerIndex indexes this array, so it depends on the headers' order in the
            // hierarchy.
            headers = GetComponentsInChildren<ShellHeader>(true);
        }

        void Start()
        {
            // The top bar is entered once here; Switch never touches it because it is not in
            // menuMap.
            topMenu.OnEnter();
            SetActiveMenu(E_MenuType.StartMenu);
        }

        void Update()
        {
            BackKeyManager.Instance.CheckBackKey();
            // GetKeyUp is true only on the frame of release, so one press processes popups once;
            // Unity also maps the Android back button to Escape.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                BackKeyManager.Instance.ProcessPopups();
            }
        }

        /// <summary>
        /// 记住离开的界面，回到开始界面时清空
        /// </summary>
        public void SetActiveMenu(E_MenuType type)
        {
            if (type == E_MenuType.StartMenu)
            {
                // Going to the start menu drops all history, so Back cannot lead past it. For
                // example, Start, then shop, then ball shop pushes Start and shop.
                history.Clear();
            }
            else if (activeMenu != null)
            {
                // Selecting the already active menu still pushes it and re-runs its exit and
                // enter.
                history.Push(activeMenu);
            }
            Switch(menuMap[type]);
        }

        /// <summary>
        /// 同一个头部下切换，不记住
        /// </summary>
        public void MenuPassed(E_MenuType type)
        {
            if (menuMap[type] != activeMenu)
            {
                Switch(menuMap[type]);
            }
        }

        public void BackPressed()
        {
            if (history.Count > 0)
            {
                // Empty history leaves the current menu in place; a popped switch pushes nothing,
                // so two Backs walk back two steps.
                Switch(history.Pop());
            }
        }

        void Switch(ShellMenu menu)
        {
            // -1 means no header, so the first switch enters the new menu's header if it has one.
            int lastHeader = -1;
            if (activeMenu != null)
            {
                activeMenu.OnExit();
                lastHeader = activeMenu.headerIndex;
            }
            // Menus sharing a header keep it active: going from headerIndex 0 to 0 touches no
            // header, and from 0 to -1 exits header 0 only.
            if (lastHeader != menu.headerIndex)
            {
                if (lastHeader >= 0)
                {
                    headers[lastHeader].OnExit();
                }
                if (menu.headerIndex >= 0)
                {
                    headers[menu.headerIndex].OnEnter();
                }
            }
            // Set before OnEnter and uaChange, so code run from either sees the new menu.
            activeMenu = menu;
            menu.OnEnter();
            if (uaChange != null)
            {
                uaChange();
            }
        }

        public void UpdateRedPoint()
        {
            // Expects an active menu; before the first switch, activeMenu is null and this throws.
            if (activeMenu.headerIndex >= 0)
            {
                headers[activeMenu.headerIndex].RefreshRedPoint();
            }
        }

        public void ShowDialogSetting()
        {
            dialogSetting.gameObject.SetActive(true);
            dialogSetting.Set();
        }

        public void ShowDialogRank()
        {
            rankPanel.gameObject.SetActive(true);
            rankPanel.Set();
        }

        public void ShowDialogInfo()
        {
            dialogInfo.Show();
        }

        /// <summary>
        /// 进球后的比分，过一会自己关掉再调用 done
        /// </summary>
        public void ShowDialogScoreInGame(Action done, int score0, int score1)
        {
            dialogScoreInGame.gameObject.SetActive(true);
            dialogScoreInGame.Set(done, score0, score1);
        }

        /// <summary>
        /// 最后的比分，时间停住；有 retry 才显示重试
        /// </summary>
        public void ShowDialogScore(bool isWin, Action retry, int score0, int score1)
        {
            // Freezes scaled time, including Time.deltaTime-driven motion and WaitForSeconds
            // coroutines such as Black, until something resets timeScale.
            Time.timeScale = 0;
            dialogScore.Show();
            dialogScore.Set(isWin, retry, score0, score1);
        }

        public void ShowDialogGetMoney()
        {
            dialogGetMoney.Show();
            dialogGetMoney.Set();
        }

        public void StartUnlock()
        {
            unlockItem.gameObject.SetActive(true);
            unlockItem.Show();
        }

        /// <summary>
        /// 黑屏过渡，黑了以后调用 done
        /// </summary>
        public void PlayBlack(Action done)
        {
            StartCoroutine(Black(done));
        }

        IEnumerator Black(Action done)
        {
            black.SetActive(true);
            // Scaled time, so this half second does not pass while Time.timeScale is 0.
            yield return new WaitForSeconds(0.5f);
            black.SetActive(false);
            // done runs only after the overlay is hidden again.
            done();
        }
    }
}
