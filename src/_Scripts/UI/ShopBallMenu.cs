/*
 * The first Init loads one ball model per ball id from Resources/Ball, parks each hidden under the
 * shop root at the default ball position, and hands ids and models to a ShopItem placed under
 * mainController. OnEnter runs Init, switches the camera to the shop and calls ShopItem's enter;
 * OnExit hides every model. Dragging the box turns whichever model ShopItem reports as current
 * about its y axis.
 */
using UnityEngine;
using _Scripts.CsvDataUtil;
using System.Collections.Generic;
using _Scripts.UI._UIBase;

namespace _Scripts.UI
{
    /// <summary>
    /// Shop page for balls, ShopRoleMenu's twin: one hidden model per ball inventory key, built the
    /// first time it is used, spun by dragging; no shadows and no animation.
    /// </summary>
    public class ShopBallMenu : ShellMenu
    {
        public GameObject box;
        ShopItem shopItem;
        bool IsInit = false;
        List<int> indexList;
        List<GameObject> ballList;

        public override void Init()
        {
            base.Init();
            // base.Init runs on every call; the guard skips only the building, so Init can run on
            // each OnEnter while models are made once.
            if (IsInit)
            {
                return;
            }
            IsInit = true;
            indexList = CsvUtils.GetInventoryKey(E_InventoryType.Ball);
            ballList = new List<GameObject>();
            for (int i = 0; i < indexList.Count; i++)
            {
                GameObject ball = Instantiate(Resources.Load("Ball/" + CsvUtils.GetInventory(E_InventoryType.Ball, indexList[i]).resource)) as GameObject;
                ball.transform.parent = GameManager.Instance.shopRoot;
                ball.transform.localPosition = HelpUtil.defBallPos;
                ball.SetActive(false);
                // ballList positions match indexList positions, and ShopItem receives both
                // together.
                ballList.Add(ball);
            }

            GameObject obj = Instantiate(Resources.Load("UI/Item/ShopItem")) as GameObject;
            obj.transform.parent = mainController.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            shopItem = obj.GetComponent<ShopItem>();
            shopItem.Init(indexList, ballList);
            // Behind the guard, so the drag handler is added only once.
            UIEventListener.Get(box).onDrag += onDrag;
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
            for (int i = 0; i < indexList.Count; i++)
            {
                // Uses indexList and ballList, so it expects Init to have run, which OnEnter does.
                ballList[i].SetActive(false);
            }
            shopItem.onExit();
        }

        private Vector3 rot = Vector3.zero;
        private float speed = 1f;
        public void onDrag(GameObject go, Vector2 delta)
        {
            GameObject currentObj = shopItem.GetCurrentObj();
            rot = currentObj.transform.localEulerAngles;
            // Dragging right lowers the y angle: a delta.x of 10 at speed 1 turns the model by -10
            // degrees.
            rot.y = rot.y - delta.x * speed;
            currentObj.transform.localEulerAngles = rot;
        }
    }
}
