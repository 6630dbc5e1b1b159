/*
 * Show activates the popup before pushing it onto the BackKeyManager stack, and Close removes it
 * before deactivating. CloseAction, reached from the back key and the close button, defaults to
 * Close and is the override point.
 */
using UnityEngine;

namespace _Scripts.UI._UIBase
{
    /// <summary>
    /// 弹窗：显示时进返回键的堆栈，关闭时出来
    /// </summary>
    public class UIDialog : MonoBehaviour
    {
        public void Show()
        {
            gameObject.SetActive(true);
            BackKeyManager.Instance.AddToStack(gameObject);
        }

        public void Close()
        {
            BackKeyManager.Instance.RemoveFromStack(gameObject);
            gameObject.SetActive(false);
        }

        /// <summary>
        /// 返回键和关闭按钮调用
        /// </summary>
        public virtual void CloseAction()
        {
            Close();
        }
    }
}
