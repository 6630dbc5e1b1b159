/*
 * A base screen: OnEnter and OnExit only toggle its GameObject, and Init and Refresh are empty
 * hooks. ShellManager registers each subclass under the E_MenuType of the same name, and
 * ShellMenu.headerIndex picks its header.
 */
using UnityEngine;

namespace _Scripts.UI._UIBase
{
    public enum E_MenuType { StartMenu, GameMenu, ShopRoleMenu, ShopBallMenu, ShopSceneMenu }

    /// <summary>
    /// 一个界面；headerIndex 是它用的头部，-1 是没有
    /// </summary>
    public class ShellMenu : MonoBehaviour
    {
        public int headerIndex = -1;
        public GameObject mainController;

        public virtual void Init()
        {
        }

        public virtual void Refresh()
        {
        }

        public virtual void OnEnter()
        {
            gameObject.SetActive(true);
        }

        public virtual void OnExit()
        {
            gameObject.SetActive(false);
        }
    }
}
