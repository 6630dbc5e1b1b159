/*
 * Top bar menu. Its buttons play UI sounds and forward to ShellManager for going back and for the
 * settings dialog. Entering or leaving the menu shows or hides the scene object named "topPanel",
 * which is found by name.
 */
using UnityEngine;

namespace _Scripts
{
    namespace UI
    {
		public class TopMenu : _UIBase.ShellMenu
		{
            public UILabel label;
            public GameObject back,settting;
            public Transform money;
            public Vector3 GetMoneyLocalPosition()
            {
                // Adds the money transform's local position to its parent's. This gives the
                // position in the grandparent's space when the parent has no rotation or scale.
                return money.localPosition + money.transform.parent.localPosition;
            }
            float time = 0;
            public GameObject top;
            void Start()
            {
                top = GameObject.Find("topPanel");
            }
			public void BackAction(){
				_UIBase.ShellManager.Instance.BackPressed();
			}
			/// <summary>
			/// Only plays a sound; no purchase flow is started here.
			/// </summary>
			public void PurchaseAction(){
				AudioManager.Instance.PlaySound (SoundIds.Ui_open);
			}
			public void SettingAction(){
                AudioManager.Instance.PlaySound(SoundIds.Ui_open);
                _UIBase.ShellManager.Instance.ShowDialogSetting ();
			}
            void Update()
            {

            }
            public override void OnEnter()
            {
                base.OnEnter();
                // Looked up again when still null, so this works even if OnEnter runs before Start
                // has set the field.
                if (top == null)
                {
                    top = GameObject.Find("topPanel");
                }
                top.SetActive(true);
            }
            public override void OnExit()
            {
                base.OnExit();
                if (top == null)
                {
                    top = GameObject.Find("topPanel");
                }
                top.SetActive(false);
            }
        }
    }
}
