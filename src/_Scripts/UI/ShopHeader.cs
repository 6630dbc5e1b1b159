/*
 * Header bar for the shop menus. Each of three buttons plays a click and passes its shop menu type
 * to ShellManager.MenuPassed. Entering shows the shared ShopPanel.sp and refreshes the red dots;
 * leaving hides the panel.
 */
using UnityEngine;
using _Scripts.CsvDataUtil;

namespace _Scripts.UI
{
	public class ShopHeader : _UIBase.ShellHeader
	{
		public GameObject[] redPoint;
		public GameObject shop;
		public void RoleAction(){
			AudioManager.Instance.PlaySound(SoundIds.Ui_click);
			_UIBase.ShellManager.Instance.MenuPassed(_UIBase.E_MenuType.ShopRoleMenu);
		}
		public void BallAction(){
			AudioManager.Instance.PlaySound(SoundIds.Ui_click);
			_UIBase.ShellManager.Instance.MenuPassed(_UIBase.E_MenuType.ShopBallMenu);
		}
		public void SceneAction(){
			AudioManager.Instance.PlaySound(SoundIds.Ui_click);
			_UIBase.ShellManager.Instance.MenuPassed(_UIBase.E_MenuType.ShopSceneMenu);
		}
		public override void OnEnter()
		{
			base.OnEnter();
			ShopPanel.sp.gameObject.SetActive(true);
			RefreshRedPoint();
		}
		public override void OnExit()
		{
			base.OnExit();
			ShopPanel.sp.gameObject.SetActive(false);
		}
		/// <summary>
		/// redPoint[0..2] pair with NewRole, NewBall and NewScene, so the array needs at least
		/// three elements. A dot is shown when the stored int array for its type is non-empty.
		/// </summary>
		public override void RefreshRedPoint(){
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
					redPoint[i].SetActive(true);
				}
				else
				{
					redPoint[i].SetActive(false);
				}
			}
		}
	}
}
