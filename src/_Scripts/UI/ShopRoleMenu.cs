/*
 * Shop page for roles. On first Init it loads one actor model per role inventory key, parents each
 * under shopRoot, and hides it. It then creates a ShopItem under mainController and gives it the
 * key list and model list in matching order. ShopItem decides which model is current, and dragging
 * on box rotates that model around Y.
 */
using UnityEngine;
using _Scripts.CsvDataUtil;
using System.Collections.Generic;
using _Scripts.UI._UIBase;

namespace _Scripts.UI
{
    public class ShopRoleMenu : ShellMenu
    {
        public GameObject box;
        ShopItem shopItem;
        bool IsInit = false;
        List<int> indexList;
        List<GameObject> roleList;
        int onNum = 0;
        int rangeNum = 0;
        GameObject currentObj;

        public override void Init()
        {
            base.Init();
            // OnEnter calls Init every time; this flag makes sure models, the ShopItem and the
            // drag handler are created only once.
            if (IsInit)
            {
                return;
            }
            IsInit = true;
            indexList = CsvUtils.GetInventoryKey(E_InventoryType.Role);
            roleList = new List<GameObject>();
            for (int i = 0; i < indexList.Count; i++)
            {
                // roleList[i] is built from indexList[i], so both lists keep the same order and
                // length.
                GameObject role = Instantiate(Resources.Load("Actor/" + CsvUtils.GetRole(indexList[i]).resource)) as GameObject;
                role.transform.parent = GameManager.Instance.shopRoot;
                role.transform.localPosition = HelpUtil.defRolePos;
                role.transform.localScale = HelpUtil.GetActorScale(CsvUtils.GetRole(indexList[i]).modelType);
                GameManager.Instance.SetActorSkin(role, false);
                role.SetActive(false);
                // A separate blob shadow is added only when the quality setting turns shadows and
                // outlines off.
                if (!QualityManager.isShowShadowAndOutline())
                {
                    GameObject shadow = Instantiate(Resources.Load("Misc/RoleShadow")) as GameObject;
                    shadow.transform.parent = role.transform;
                    shadow.transform.localPosition = Vector3.zero;
                }
                roleList.Add(role);
            }

            GameObject obj = Instantiate(Resources.Load("UI/Item/ShopItem")) as GameObject;
            obj.transform.parent = mainController.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            shopItem = obj.GetComponent<ShopItem>();
            shopItem.Init(indexList, roleList);
            UIEventListener.Get(box).onDrag += onDrag;
        }

        public override void Refresh()
        {
            base.Refresh();
        }

        public override void OnEnter()
        {
            base.OnEnter();
            Init();
            GameCamera.Instance.CameraBehaviour.SwitchShop();
            shopItem.onEnter();
        }
        public override void OnExit()
        {
            base.OnExit();
            // Expects Init to have run, since indexList and roleList are filled there.
            for (int i = 0; i < indexList.Count; i++)
            {
                roleList[i].SetActive(false);
            }
            shopItem.onExit();


        }
        private Vector3 rot = Vector3.zero;
        private float speed = 1f;
        /// <summary>
        /// Each drag subtracts delta.x times speed from the Y angle. With speed 1, dragging 10
        /// pixels right turns the model by -10 degrees.
        /// </summary>
        public void onDrag(GameObject go, Vector2 delta)
        {
            currentObj = shopItem.GetCurrentObj();
            rot = currentObj.transform.localEulerAngles;
            rot.y = rot.y - delta.x * speed;
            currentObj.transform.localEulerAngles = rot;
           
        }



    }

}
