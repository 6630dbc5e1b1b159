/*
 * Shop page for scenes. On first Init it creates a ShopItem with the scene inventory keys and the
 * inspector-assigned sceneList, and routes drag and press on box to the camera behaviour. On exit
 * it hides the scene objects and shows the background for the scene id stored in LocalDataManager.
 */
using UnityEngine;
using _Scripts.CsvDataUtil;
using System.Collections.Generic;
using _Scripts.UI._UIBase;

namespace _Scripts.UI
{
	public class ShopSceneMenu : ShellMenu
	{
		ShopItem shopItem;
		bool IsInit = false;
		List<int> indexList;
		public List<GameObject> sceneList;
        public GameObject box;
        public override void Init()
        {
            base.Init();
            // Init runs on every OnEnter, so this guard keeps the ShopItem and the event handlers
            // from being added twice.
            if (!IsInit)
            {
                IsInit = true;
                indexList = CsvUtils.GetInventoryKey(E_InventoryType.Scene);

                GameObject obj = Instantiate(Resources.Load("UI/Item/ShopItem")) as GameObject;
                obj.transform.parent = mainController.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                shopItem = obj.GetComponent<ShopItem>();

                shopItem.Init(indexList, sceneList);
                UIEventListener.Get(box).onDrag += onDrag;
                UIEventListener.Get(box).onPress += onPress;
            }
        }
        public void onDrag(GameObject go, Vector2 delta)
        {
            GameCamera.Instance.CameraBehaviour.OnDragScene(delta);
        }
        /// <summary>
        /// Tells the camera behaviour whether a press on box is currently held.
        /// </summary>
        public void onPress(GameObject go, bool isPress)
        {
            GameCamera.Instance.CameraBehaviour.isPressInScene = isPress;
        }
        public override void Refresh()
		{
			base.Refresh();
		}
		public override void OnEnter()
		{
			base.OnEnter();
			Init();
            GameCamera.Instance.CameraBehaviour.SwitchShopScene();
            shopItem.onEnter();
        }
		public override void OnExit()
		{
			base.OnExit();
			// sceneList needs at least as many entries as indexList.
			for (int i = 0; i < indexList.Count; i++)
			{
				sceneList[i].SetActive(false);
			}
            shopItem.onExit();
            BgManager.Instance.Show(LocalDataManager.GetInventoryId(E_InventoryType.Scene));
		}



	}

}
