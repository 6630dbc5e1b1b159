/*
 * Button handlers for the three shop tabs. Each plays a click and passes its shop menu type to
 * ShellManager.MenuPassed, the same actions ShopHeader offers, here on a plain MonoBehaviour.
 */
using UnityEngine;

namespace _Scripts.UI
{
	public class shopManager : MonoBehaviour
	{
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

	}

}
