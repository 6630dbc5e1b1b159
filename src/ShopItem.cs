/*
 * Drives one shop carousel for balls, roles or scenes. It pages through item ids with the shared
 * ShopPanel arrows, animates the shown object in and out, and lets the player select an owned item
 * or buy a locked one. Init must run first: it hands over the id list and the matching object list
 * and picks the inventory kind from the parent menu. onEnter then builds the browsing order,
 * rewires the panel buttons to this instance and shows the equipped item. Each later action moves
 * currentPos, derives listPos from it and calls UpdateInfo, which redraws buttons, unlock progress
 * and new-item markers from LocalDataManager.
 */
using System.Collections.Generic;
using UnityEngine;
using _Scripts.UI;
using _Scripts.UI._UIBase;
using System;
public class ShopItem : MonoBehaviour
{
    /// <summary>
    /// Inventory kind, set only by Init from the type of the enclosing ShellMenu; every ownership,
    /// selection and unlock query below is keyed by it.
    /// </summary>
    [NonSerialized]
    E_InventoryType type;

    public GameObject lockObj;

    /// <summary>
    /// Item ids in configured order; objList holds the matching display objects at the same
    /// positions, so the two lists must stay aligned.
    /// </summary>
    List<int> indexList;
    List<GameObject> objList;

    /// <summary>
    /// Browsing order built by onEnter: owned ids first, then unowned ones, each group keeping
    /// indexList order.
    /// </summary>
    List<int> currentIndex;

    /// <summary>
    /// currentPos indexes currentIndex, while listPos indexes indexList/objList. They differ because
    /// of the reordering.
    /// </summary>
    int currentPos = 0;
    int listPos = 0;

    /// <summary>
    /// Shadow component on the shop root, fetched in Init; shown for roles and disabled by onExit.
    /// </summary>
    CharacterShadowTest shadow;

    /// <summary>
    /// Returns the display object for the item being shown; valid only after onEnter has set
    /// listPos.
    /// </summary>
    public GameObject GetCurrentObj()
    {
        return objList[listPos];
    }
    /// <summary>
    /// Returns the id at the current browsing position, not an index into objList.
    /// </summary>
    public int GetCurrentIndex()
    {
        return currentIndex[currentPos];
    }
    /// <summary>
    /// Keeps references to the caller's lists, then sets type from the parent menu: ShopBallMenu
    /// gives Ball, ShopRoleMenu gives Role, and anything else, including no parent menu, gives
    /// Scene.
    /// </summary>
    public void Init(List<int> _indexList, List<GameObject> _objList)
    {
        indexList = _indexList;
        objList = _objList;
        shadow = GameManager.Instance.shopRoot.GetComponent<CharacterShadowTest>();
        var shell = gameObject.GetComponentInParent<ShellMenu>();
        if (shell is ShopBallMenu)
        {
            type = E_InventoryType.Ball;
        }
        else if (shell is ShopRoleMenu)
        {
            type = E_InventoryType.Role;
        }
        else
        {
            type = E_InventoryType.Scene;
        }
    }

    //animator
    Animator animator;
    /// <summary>
    /// Start offset used by ShowNow and target used by HideNow; only its x differs from the default
    /// position.
    /// </summary>
    Vector3 movePos;
    float checkTime = 0;
    /// <summary>
    /// Idle timer state: standTime counts seconds since the last idle act, standTimeDis is the wait
    /// before the next one, and standNum picks which idle clip plays.
    /// </summary>
    public float standTime;
    public float standTimeDis;
    public int standNum;
    /// <summary>
    /// Rebuilds the browsing order on every call, so items bought since the last visit move into
    /// the owned group. Example: indexList [5, 7, 9] with only 7 owned gives currentIndex [7, 5,
    /// 9]; if 7 is equipped, currentPos becomes 0 and listPos becomes 1.
    /// </summary>
    public void onEnter()
    {
        //create current;
        currentIndex = new List<int>();
        //有
        for (int i = 0; i < indexList.Count; i++)
        {
            if (LocalDataManager.IsHaveInventory(type, indexList[i]))
            {
                currentIndex.Add(indexList[i]);
            }
        }

        for (int i = 0; i < indexList.Count; i++)
        {
            if (!LocalDataManager.IsHaveInventory(type, indexList[i]))
            {
                currentIndex.Add(indexList[i]);
            }
        }




        // Both positions start at the equipped id; if that id is in neither list, the lookups fall
        // back to 0.
        currentPos = GetCurrentIndex(LocalDataManager.GetInventoryId(type));
        listPos = GetInitIndex(LocalDataManager.GetInventoryId(type));


        objList[listPos].transform.localRotation = Quaternion.identity;
        // The panel buttons are shared by every carousel, so old handlers are cleared before this
        // instance adds its own; otherwise one click would drive several carousels.
        ShopPanel.sp.left.onClick.RemoveAllListeners();
        ShopPanel.sp.right.onClick.RemoveAllListeners();
        ShopPanel.sp.select.onClick.RemoveAllListeners();
        ShopPanel.sp.buy.onClick.RemoveAllListeners();
        if (type == E_InventoryType.Scene)
        {
            // For scenes the object is shown only while the item is not owned, whereas roles and
            // balls always show their object.
            if (!LocalDataManager.IsHaveInventory(E_InventoryType.Scene, currentIndex[currentPos]))
                objList[listPos].SetActive(true);
            //add
            ShopPanel.sp.left.onClick.AddListener(LeftAction);
            ShopPanel.sp.right.onClick.AddListener(RightAction);
            ShopPanel.sp.select.onClick.AddListener(SelectAction);
            ShopPanel.sp.buy.onClick.AddListener(BuyAction);
        }
        else if (type == E_InventoryType.Role)
        {
            // The object is placed directly at its default spot with any running spring turned
            // off, so it does not glide from where an earlier visit left it.
            objList[listPos].SetActive(true);
            objList[listPos].transform.localPosition = HelpUtil.defRolePos;
            if (objList[listPos].GetComponent<SpringPosition>() != null)
            {
                objList[listPos].GetComponent<SpringPosition>().enabled = false;
            }
            InitAnimator();
            ShopPanel.sp.left.onClick.AddListener(LeftAction);
            ShopPanel.sp.right.onClick.AddListener(RightAction);
            ShopPanel.sp.select.onClick.AddListener(SelectAction);
            ShopPanel.sp.buy.onClick.AddListener(BuyAction);
        }
        else if (type == E_InventoryType.Ball)
        {
            objList[listPos].SetActive(true);
            objList[listPos].transform.localPosition = HelpUtil.defBallPos;
            if (objList[listPos].GetComponent<SpringPosition>() != null)
            {
                objList[listPos].GetComponent<SpringPosition>().enabled = false;
            }
            ShopPanel.sp.left.onClick.AddListener(LeftAction);
            ShopPanel.sp.right.onClick.AddListener(RightAction);
            ShopPanel.sp.select.onClick.AddListener(SelectAction);
            ShopPanel.sp.buy.onClick.AddListener(BuyAction);
        }

        UpdateInfo();

        if (type == E_InventoryType.Role)
        {
            shadow.Show();
        }
    }
    /// <summary>
    /// standTime starts at 100, so Update plays an idle act on the next frame whenever the first
    /// random wait is below 100 seconds. standNum comes from the role's data row, and animator
    /// comes from the shown object's children.
    /// </summary>
    void InitAnimator()
    {
        standTime = 100;
        standTimeDis = UnityEngine.Random.Range(HelpUtil.standRdTime0, HelpUtil.standRdTime1);
        standNum = _Scripts.CsvDataUtil.CsvUtils.GetRole(GetCurrentIndex()).standAct;
        animator = objList[listPos].GetComponentInChildren<Animator>();
    }

    /// <summary>
    /// Horizontal offset for slide animations; it replaces the x of the default position rather
    /// than adding to it.
    /// </summary>
    int moveDis = 60;

    /// <summary>
    /// Brings in the object for the new listPos. Roles and balls start at x = 60 after a left press
    /// or x = -60 after a right press, then spring back to their default spot; the method ends with
    /// UpdateInfo.
    /// </summary>
    void ShowNow(bool isleft)
    {
        if (type == E_InventoryType.Scene)
        {
            if (!LocalDataManager.IsHaveInventory(E_InventoryType.Scene, currentIndex[currentPos]))
                objList[listPos].SetActive(true);

        }
        else if (type == E_InventoryType.Role)
        {
            objList[listPos].SetActive(true);
            objList[listPos].transform.localRotation = Quaternion.identity;
            movePos = HelpUtil.defRolePos;
            if (isleft)
            {
                movePos.x = moveDis;
            }
            else
            {
                movePos.x = -moveDis;
            }

            objList[listPos].transform.localPosition = movePos;
            SpringPosition.Begin(objList[listPos], HelpUtil.defRolePos, 10);
            // The animator is looked up again because it belongs to the newly shown object.
            InitAnimator();
        }
        else if (type == E_InventoryType.Ball)
        {
            objList[listPos].SetActive(true);
            objList[listPos].transform.localRotation = Quaternion.identity;
            movePos = HelpUtil.defBallPos;
            if (isleft)
            {
                movePos.x = moveDis;
            }
            else
            {
                movePos.x = -moveDis;
            }

            objList[listPos].transform.localPosition = movePos;
            SpringPosition.Begin(objList[listPos], HelpUtil.defBallPos, 10);
        }

        UpdateInfo();
    }
    /// <summary>
    /// Sends the outgoing object to the side opposite the incoming one: x = -60 after a left press
    /// and x = 60 after a right press. Roles and balls stay active and only spring off to the
    /// offset, while scenes are deactivated.
    /// </summary>
    void HideNow(bool isleft)
    {

        // listPos is recomputed from currentPos so the outgoing object is the one for the item
        // being left.
        listPos = GetInitIndex(currentIndex[currentPos]);
        if (type == E_InventoryType.Role)
        {
            movePos = HelpUtil.defRolePos;
            if (isleft)
            {
                movePos.x = -moveDis;
            }
            else
            {
                movePos.x = moveDis;
            }

            SpringPosition.Begin(objList[listPos], movePos, 10);
        }
        else if (type == E_InventoryType.Ball)
        {
            movePos = HelpUtil.defBallPos;
            if (isleft)
            {
                movePos.x = -moveDis;
            }
            else
            {
                movePos.x = moveDis;
            }

            // Outgoing balls use spring strength 1, while the other springs in this class use 10.
            SpringPosition.Begin(objList[listPos], movePos, 1);
        }
        else if (type == E_InventoryType.Scene)
        {
            objList[listPos].SetActive(false);
        }

    }
    public void LeftAction()
    {
        AudioManager.Instance.PlaySound(SoundIds.Ui_click);
        // HideNow must run before currentPos changes so that it acts on the outgoing item; listPos
        // is then recomputed for the incoming item before ShowNow.
        HideNow(true);
        // This relies on UpdateInfo hiding the left button at the first item; currentPos must stay
        // >= 0.
        currentPos--;
        listPos = GetInitIndex(currentIndex[currentPos]);
        ShowNow(true);
    }
    public void RightAction()
    {
        AudioManager.Instance.PlaySound(SoundIds.Ui_click);
        HideNow(false);
        // Like LeftAction, this depends on UpdateInfo hiding the right button at the last item, so
        // currentPos stays below currentIndex.Count.
        currentPos++;
        listPos = GetInitIndex(currentIndex[currentPos]);
        ShowNow(false);
    }
    /// <summary>
    /// Static, so the count is shared by all carousels.
    /// </summary>
    static public int adscounter = 0;
    /// <summary>
    /// Starting from 0, the first select shows an interstitial if one is ready and resets the
    /// counter to 3. The next two selects bring it to 2 and 1, and the third reaches 0 and shows
    /// again. Inventory changes only if the viewed item is owned.
    /// </summary>
    public void SelectAction()
    {
        adscounter--;
        if (adscounter <= 0)
        {
            if (Advertisements.Instance.IsInterstitialAvailable())
            {
                Advertisements.Instance.ShowInterstitial(null);
            }
            adscounter = 3;
        }
        Debug.Log("choose");
        AudioManager.Instance.PlaySound(SoundIds.Ui_click);
        //select;
        if (LocalDataManager.IsHaveInventory(type, currentIndex[currentPos]))
        {
            LocalDataManager.SetInventoryId(type, currentIndex[currentPos]);
            UpdateInfo();
        }
    }
    public void BuyAction()
    {
        Debug.Log("buy item show ads");
        AudioManager.Instance.PlaySound(SoundIds.Ui_click);
        //buy;
        bool result = UnlockManager.Instance.Buy(type, currentIndex[currentPos]);
        // UpdateInfo runs before the result is used, so the panel already reflects new ownership
        // and money; a successful purchase also lights the new-item marker.
        UpdateInfo();
        if (result)
        {
            if(type==E_InventoryType.Scene)
            {
                // For scenes, the object shown while the item is locked is hidden once the item is
                // owned.
                if(LocalDataManager.IsHaveInventory(E_InventoryType.Scene, currentIndex[currentPos]))
                    objList[listPos].SetActive(false);
            }
            ShopPanel.sp.newPoint.SetActive(true);
        }

        // This interstitial is offered after every buy press, successful or not, and leaves
        // adscounter untouched.
        if (Advertisements.Instance.IsInterstitialAvailable())
        {
            Advertisements.Instance.ShowInterstitial(null);
        }
    }
    /// <summary>
    /// Redraws the panel for the current item. The arrows hide at either end, all action buttons
    /// and the lock are switched off, and then one state is switched back on. Owned items show
    /// selected or select; locked items show their unlock rule, and Money items show buy when
    /// stored money is at least the price and unBuy otherwise.
    /// </summary>
    void UpdateInfo()
    {
        ShopPanel.sp.left.gameObject.SetActive(true);
        ShopPanel.sp.right.gameObject.SetActive(true);
        if (currentPos == 0)
        {
            ShopPanel.sp.left.gameObject.SetActive(false);
        }
        if (currentPos == currentIndex.Count - 1)
        {
            ShopPanel.sp.right.gameObject.SetActive(false);
        }
        if (type == E_InventoryType.Role)
        {
            shadow.Show();
        }

        ShopPanel.sp.select.gameObject.SetActive(false);
        ShopPanel.sp.selected.gameObject.SetActive(false);
        ShopPanel.sp.buy.gameObject.SetActive(false);
        ShopPanel.sp.unBuy.gameObject.SetActive(false);
        ShopPanel.sp.info.SetActive(false);
        lockObj.SetActive(false);
        if (LocalDataManager.IsHaveInventory(type, currentIndex[currentPos]))
        {
            if (LocalDataManager.GetInventoryId(type) == currentIndex[currentPos])
            {
                ShopPanel.sp.selected.gameObject.SetActive(true);
            }
            else
            {
                ShopPanel.sp.select.gameObject.SetActive(true);
            }
        }
        else
        {
            lockObj.SetActive(true);
            E_UnlockType unlockType = (E_UnlockType)_Scripts.CsvDataUtil.CsvUtils.GetUnlockType(type, currentIndex[currentPos]);
            int num = _Scripts.CsvDataUtil.CsvUtils.GetUnlockNum(type, currentIndex[currentPos]);
            if (unlockType == E_UnlockType.Rank)
            {
                ShopPanel.sp.textInfo.text = GetInfo(unlockType, num);
                // Rank unlocks show a fixed 0/1 with an empty bar rather than a live count.
                ShopPanel.sp.number.text = "0/1";
                ShopPanel.sp.progress.fillAmount = 0;
                ShopPanel.sp.info.SetActive(true);
            }
            else if (unlockType == E_UnlockType.Money)
            {
                ShopPanel.sp.Buyprice.text = num.ToString();
                ShopPanel.sp.unBuyPrice.text = num.ToString();
                if (LocalDataManager.GetLocalData(LocalDataType.Money) >= num)
                {
                    ShopPanel.sp.buy.gameObject.SetActive(true);
                }
                else
                {
                    ShopPanel.sp.unBuy.gameObject.SetActive(true);
                }
            }
            else
            {
                ShopPanel.sp.textInfo.text = GetInfo(unlockType, num);
                int current = UnlockManager.Instance.GetNum(unlockType);
                ShopPanel.sp.number.text = current + "/" + num;
                // Other unlock types show live progress; for example, 3 steals out of 10 gives
                // 3/10 and a fill of 0.3.
                ShopPanel.sp.progress.fillAmount = current*1.0f/num;
                ShopPanel.sp.info.SetActive(true);
            }
        }

        // Scenes also switch the background to the viewed item, owned or not.
        if (type == E_InventoryType.Scene)
        {
            BgManager.Instance.Show(currentIndex[currentPos]);
        }

        UpdateRedPoint();
    }
    /// <summary>
    /// Viewing an item clears its new flag after turning its marker on, so the marker shows on this
    /// visit only. The two loops then light an arrow marker if any new item lies further left or
    /// right, and the shell refreshes its own markers.
    /// </summary>
    void UpdateRedPoint()
    {
        //remove current redpoint
        if (LocalDataManager.IsNewInventory(type, currentIndex[currentPos]))
        {
            ShopPanel.sp.newPoint.SetActive(true);
            LocalDataManager.RemoveNewInventory(type, currentIndex[currentPos]);
        }
        else
        {
            ShopPanel.sp.newPoint.SetActive(false);
        }
        //update
        bool hasRight = false;
        bool hasLeft = false;
        for (int i = currentPos + 1; i < currentIndex.Count; i++)
        {
            if (LocalDataManager.IsNewInventory(type, currentIndex[i]))
            {
                hasRight = true;
            }
        }
        for (int i = currentPos - 1; i >= 0; i--)
        {
            if (LocalDataManager.IsNewInventory(type, currentIndex[i]))
            {
                hasLeft = true;
            }
        }

        ShopPanel.sp.Lpoint.SetActive(hasLeft);
        ShopPanel.sp.Rpoint.SetActive(hasRight);
        ShellManager.Instance.UpdateRedPoint();
    }


    /// <summary>
    /// Position of an id in currentIndex; an unknown id returns 0, the first item.
    /// </summary>
    int GetCurrentIndex(int num)
    {
        for (int i = 0; i < currentIndex.Count; i++)
        {
            if (num == currentIndex[i])
                return i;
        }
        return 0;
    }
    /// <summary>
    /// Position of an id in indexList, which is also its slot in objList; an unknown id returns 0.
    /// </summary>
    int GetInitIndex(int num)
    {
        for (int i = 0; i < indexList.Count; i++)
        {
            if (num == indexList[i])
                return i;
        }
        return 0;
    }

    /// <summary>
    /// Only roles play idle acts, and this relies on animator having been set by onEnter or
    /// ShowNow. Waits after the first are drawn between 5 and 8 seconds. The clip name is
    /// MyAnimationName.Free plus standNum padded to two digits, so 3 gives the suffix 03.
    /// </summary>
    private void Update()
    {
        if (type == E_InventoryType.Role)
        {
            standTime += Time.deltaTime;
            if (standTime > standTimeDis)
            {
                standTime = 0;
                standTimeDis = UnityEngine.Random.Range(5f, 8f);
                animator.Play(MyAnimationName.Free + standNum.ToString("00"));
            }
        }
    }

    public void NoBuyAction()
    {
    }
    /// <summary>
    /// Only disables the shadow; the panel handlers stay attached until the next onEnter clears
    /// them.
    /// </summary>
    public void onExit()
    {
        shadow.enabled = false;
    }

    /// <summary>
    /// Builds the unlock hint with the count for each listed unlock type; Money and any other
    /// unlisted type get an empty string.
    /// </summary>
    public string GetInfo(E_UnlockType unlockType, int num)
    {
        switch (unlockType)
        {
            case E_UnlockType.Steal:
                return "偷 " + num.ToString() + " 次";
            case E_UnlockType.Bump:
                return "撞 " + num.ToString() + " 次";
            case E_UnlockType.Score:
                return "强力灌篮 " + num + " 次";
            case E_UnlockType.Win:
                return "赢得比赛 " + num + " 次";
            case E_UnlockType.Exp:
                return "赚取 " + num + " 星星";
            case E_UnlockType.Rank:
                return "排名 " + num;
            default:
                return string.Empty;
        }
    }
}
