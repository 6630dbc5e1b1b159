/*
 * A header that ShellManager shows and hides when the active menu's headerIndex changes;
 * RefreshRedPoint does nothing unless a subclass overrides it.
 */
using UnityEngine;

namespace _Scripts.UI._UIBase
{
    /// <summary>
    /// 几个界面共用的头部
    /// </summary>
    public class ShellHeader : MonoBehaviour
    {
        public virtual void OnEnter()
        {
            gameObject.SetActive(true);
        }

        public virtual void OnExit()
        {
            gameObject.SetActive(false);
        }

        public virtual void RefreshRedPoint()
        {
        }
    }
}
