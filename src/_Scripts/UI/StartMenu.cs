/*
 * Main start screen. OnEnter shows "mainui", spawns the current role's model under shopRoot with a
 * fixed pose, sets the game state to UI, shows the stored scene's background, and fills the rank
 * display from stored experience. While shown, Update plays a random idle animation at random
 * intervals. OnExit hides mainui and destroys the model, so each enter and exit pair creates and
 * removes one role object. Button handlers route to ShellManager menus and dialogs.
 */
using UnityEngine;
using _Scripts.CsvDataUtil;
using _Scripts.CsvData;
using System;

namespace _Scripts.UI
{
	public class StartMenu : _UIBase.ShellMenu
	{
		public UISprite[] star;
		public UILabel labelInfo;
		public UILabel labelName;
		public GameObject[] levelObj;
		public GameObject redPoint;
		public UISprite rankLogo;
		public GameObject adWhite;
		public GameObject fxObj;
		public GameObject adGray;
		public UILabel labelAdTime;
		public GameObject handObj;

		bool isInit = false;
		GameObject roleObj;
		Animator animator;
		int standNum;
		int roleNum = -1;
		int ballNum = -1;
        CharacterShadowTest shadow;
		/// <summary>
		/// Local position under shopRoot for the spawned role model.
		/// </summary>
		Vector3 defPos = new Vector3(5f, 0.5f, -360f);
        public GameObject mainui;
        bool isShow = false;
        public override void Refresh()
        {
            base.Refresh();
        }
        float adTime = 0;
        float fTime;
        void GetAdTime()
        {
            // The stored VideoTime is read as a string with default "0". A value of 0 sets adTime
            // to -1; otherwise adTime is the stored value minus the current ticks divided by
            // HelpUtil.secTime.
            long lastAdTime = Int64.Parse(LocalDataManager.GetLocalData(LocalDataType.VideoTime, "0"));
            long currentTime = System.DateTime.Now.Ticks / HelpUtil.secTime;
            if (lastAdTime == 0)
            {
                adTime = -1;
            }
            else
            {
                adTime = lastAdTime - currentTime;
            }
        }
        public override void OnEnter()
		{
			base.OnEnter();
            if (mainui == null)
            {
                mainui = GameObject.Find("mainui");
            }
            mainui.SetActive(true);
            isShow = true;
            GetAdTime();
            // This field is the component on shopRoot. The shadow declared inside the if below is
            // a separate GameObject local.
            shadow = GameManager.Instance.shopRoot.GetComponent<CharacterShadowTest>();
            GameManager.Instance.State = GameManager.E_State.UI;
			int roleId = LocalDataManager.GetInventoryId(E_InventoryType.Role);
			roleObj = Instantiate(Resources.Load("Actor/" + CsvUtils.GetRole(roleId).resource)) as GameObject;
			roleObj.transform.parent = GameManager.Instance.shopRoot;
			roleObj.transform.localPosition = defPos;
			roleObj.transform.localRotation = Quaternion.Euler(0, -10f, 0);
			roleObj.transform.localScale = HelpUtil.GetActorScale(CsvUtils.GetRole(roleId).modelType);
			animator = roleObj.GetComponentInChildren<Animator>();
			standNum = CsvUtils.GetRole(roleId).standAct;
			// standTime starts at 100, so the first Update plays an idle animation at once
			// whenever the drawn interval is below 100.
			standTime = 100;
			standTimeDis = UnityEngine.Random.Range(HelpUtil.standRdTime0, HelpUtil.standRdTime1);
            if (!QualityManager.isShowShadowAndOutline())
            {
                GameObject shadow = Instantiate(Resources.Load("Misc/RoleShadow")) as GameObject;
                shadow.transform.parent = roleObj.transform;
                shadow.transform.localPosition = Vector3.zero;
            }
            GameManager.Instance.SetActorSkin(roleObj, false);
            shadow.Show();
            BgManager.Instance.Show(LocalDataManager.GetInventoryId(E_InventoryType.Scene));
			// The first entry only sets the flag. Later entries switch the camera, using
			// SwitchReadyNow once after a game has ended and clearing isEndGame.
			if (!isInit)
			{
				isInit = true;
			}
			else
			{
				if (_UIBase.ShellManager.Instance.isEndGame)
				{
					_UIBase.ShellManager.Instance.isEndGame = false;
					GameCamera.Instance.CameraBehaviour.SwitchReadyNow();
				}
				else
				{
					GameCamera.Instance.CameraBehaviour.SwitchReady();
				}
			}
			UpdateInfo();
			if (HaveNewInventory())
			{
				redPoint.SetActive(true);
			}
			else
			{
				redPoint.SetActive(false);
			}
            if (LocalDataManager.GetLocalData(LocalDataType.FirstGame, false))
            {
                handObj.SetActive(false);
            }
        }
        /// <summary>
        /// Rank ids come in groups of three: level is the position inside the group and index is
        /// the group. For example, id 5 gives level 1 and index 1, so stars 0 and 1 get the lit
        /// sprite, levelObj[1] is active, and the tier-1 logo is used.
        /// </summary>
        void UpdateInfo()
		{
			int exp = LocalDataManager.GetLocalData(LocalDataType.Exp, 0);
			Rank rank = CsvUtils.GetRankByScore(exp);
			int level = (rank.id - 1) % 3;
			int index = (rank.id - 1) / 3;
			for (int i = 0; i < 3; i++)
			{
				if (i <= level)
				{
					star[i].spriteName = "xingxing";
				}
				else
				{
					star[i].spriteName = "xingxingan";
				}
				star[i].gameObject.SetActive(false);
			}
			// At the highest rank the label shows raw exp. Otherwise it shows progress inside the
			// rank: exp 150, rankExp 100 and next rankExp 300 give "50/200".
			if (CsvUtils.GetRank(rank.id+1) == null)
			{
				labelInfo.text = exp.ToString();
			}
			else
			{
				labelInfo.text = (exp - rank.rankExp).ToString() + "/" + (CsvUtils.GetRank(rank.id + 1).rankExp - rank.rankExp).ToString();
			}
			labelName.text = rank.stepName;
			rankLogo.spriteName = HelpUtil.GetRankLogoName(index);
			rankLogo.MakePixelPerfect();
			rankLogo.transform.localPosition = new Vector3(0, HelpUtil.GetRankLogoHight(index), 0);
			for (int i = 0; i < 3; i++)
			{
				if (i == level)
				{
					levelObj[i].SetActive(true);
				}
				else
				{
					levelObj[i].SetActive(false);
				}
			}
		}
		/// <summary>
		/// Cleans up what OnEnter created: the shadow component is disabled and the spawned role is
		/// destroyed.
		/// </summary>
		public override void OnExit()
		{
			base.OnExit();
            if (mainui == null)
            {
                mainui = GameObject.Find("mainui");
            }
            isShow = false;
            shadow.enabled = false;
            mainui.SetActive(false);
            Destroy(roleObj);
        }
        public void StartAction()
		{
			_UIBase.ShellManager.Instance.SetActiveMenu(_UIBase.E_MenuType.GameMenu);
		}
		public void InfoAction()
		{
			_UIBase.ShellManager.Instance.ShowDialogInfo();
		}
		public void ShopAction()
		{
            AudioManager.Instance.PlaySound(SoundIds.Ui_click);
            _UIBase.ShellManager.Instance.SetActiveMenu(_UIBase.E_MenuType.ShopRoleMenu);
		}
		public void RankAction()
        {
            AudioManager.Instance.PlaySound(SoundIds.Ui_open);
            _UIBase.ShellManager.Instance.ShowDialogRank();
		}

		/// <summary>
		/// Uses the same type order as ShopHeader.RefreshRedPoint and returns true as soon as any
		/// of the three arrays is non-empty.
		/// </summary>
		public bool HaveNewInventory(){
			for (int i = 0; i < 3; i++)
			{
				LocalDataType ldType = LocalDataType.NewRole;
				switch (i)
				{
					case 0:
						ldType = LocalDataType.NewRole;
						break;

					case 1:
						ldType = LocalDataType.NewBall;
						break;

					case 2:
						ldType = LocalDataType.NewScene;
						break;
				}
				if (LocalDataManager.GetIntArray(ldType).Length > 0)
				{
					return true;
				}
			}
			return false;
		}

        private void ShowAdObj()
        {

        }
        private void NoAd()
        {
        }
		float standTime;
		float standTimeDis;
		/// <summary>
		/// When the interval passes, the timer resets and a new interval is drawn. With standNum 3,
		/// the state played is MyAnimationName.Free followed by "03".
		/// </summary>
		private void Update()
		{
            if (isShow)
            {
                standTime += Time.deltaTime;
                if (standTime > standTimeDis)
                {
                    standTime = 0;
                    standTimeDis = UnityEngine.Random.Range(HelpUtil.standRdTime0, HelpUtil.standRdTime1);
                    animator.Play(MyAnimationName.Free + standNum.ToString("00"));
                }
            }
		}
        public void ShowAd()
        {
        }
        /// <summary>
        /// Adds GlobalCsv diaCountAD to the stored Money, records the video time, then recomputes
        /// adTime before showing the reward dialog.
        /// </summary>
        private void AdDone()
        {
            _UIBase.ShellManager.Instance.stopUpdateMoney = true;
            int getMoneyCount = GlobalCsv.Get().diaCountAD;
            int havemoney = LocalDataManager.GetLocalData(LocalDataType.Money, 50);
            LocalDataManager.SetLocalData(LocalDataType.Money, havemoney + getMoneyCount);
            LocalDataManager.UpdateVideoTime();
            GetAdTime();
            _UIBase.ShellManager.Instance.ShowDialogGetMoney();
        }
    }
}
