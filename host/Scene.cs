// The start: builds the objects the game's scene file would hold, with their serialized references
// and button bindings, as the engine would load them.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using _Scripts.UI;
using _Scripts.UI._UIBase;

public static class Scene
{
    /// <summary>Arrays hold three entries unless named here.</summary>
    static readonly Dictionary<string, int> arraySizes = new Dictionary<string, int> { { "btnSprite", 6 }, { "fakeRankItem", 6 } };

    /// <summary>Components a reference's object carries beside the one the field names.</summary>
    static readonly Dictionary<string, Type> extras = new Dictionary<string, Type>
    {
        { "upObj", typeof(UITweener) }, { "starObj", typeof(UITweener) }, { "rightMoneyAnim", typeof(TweenPosition) },
        { "fakeRankObj", typeof(UIWidget) }, { "wrapContent", typeof(UIWrapContent) }, { "moneyText", typeof(Text) },
        { "label", typeof(UILabel) }
    };

    /// <summary>
    /// Resets the engine and the back-key stack, then builds in three steps. First the game objects
    /// are built and activated before any UI exists. Next the UI panels are built and activated
    /// together. Last comes the menu shell, with ShellManager added after every menu and the shell
    /// activated at the very end.
    /// </summary>
    public static void Build()
    {
        Engine.Reset();
        BackKeyManager.Instance.PopAllFromStack();
        GameObject game = Make(null, "GameManager");
        game.AddComponent<StatusManager>();
        game.AddComponent<UnlockManager>();
        game.AddComponent<PointManager>();
        // statusManager is skipped because GameManager's Awake takes it with GetComponent. That is
        // why StatusManager is added to the object before GameManager.
        Fill(game.AddComponent<GameManager>(), "statusManager");
        // shopRoot already holds the blank child Fill just made, and the shadow component goes on
        // that child.
        game.GetComponent<GameManager>().shopRoot.gameObject.AddComponent<CharacterShadowTest>();
        Make(null, "AudioManager").AddComponent<AudioManager>();
        GameObject camera = Make(null, "Camera");
        camera.AddComponent<CameraBehaviour>();
        camera.AddComponent<GameCamera>();
        Make(null, "Bg").AddComponent<BgManager>();
        Make(null, "Ball").AddComponent<Ball>();
        foreach (int side in new[] { -1, 1 })
        {
            GameObject wall = Make(null, side < 0 ? "WallLeft" : "WallRight");
            // Places the walls at x = -50 and 50. Each is a trigger 2 wide and 80 deep, twice
            // sizeY.
            wall.transform.position = new Vector3(side * HelpUtil.sizeX, 0, 0);
            BoxCollider box = wall.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = new Vector3(2, 10, 2 * HelpUtil.sizeY);
            wall.AddComponent<Wall>();
        }
        // Activation waits until every component is attached and filled, because new objects start
        // inactive.
        foreach (GameObject go in Engine.Objects)
        {
            go.SetActive(true);
        }

        TimerAds timerAds = Add<TimerAds>(null, "mainui");
        Fill(timerAds.gameObject.AddComponent<MainUIMenu>());
        Bind(timerAds.GetCoins, timerAds.AdDone);
        TopPanel top = Add<TopPanel>(null, "topPanel");
        Bind(top.settingBtn.AddComponent<Button>(), top.SettingAction);
        Bind(top.backBtn.AddComponent<Button>(), top.BackAction);
        top.backBtn.SetActive(false);
        ShopPanel shop = Add<ShopPanel>(null, "ShopPanel");
        shop.gameObject.AddComponent<shopManager>();
        for (int i = 0; i < shop.tabBtn.Length; i++)
        {
            // Copies the index so each tab's handler keeps its own number. Capturing i itself
            // would give every handler the final value, 3 for three tabs.
            int tab = i;
            Bind(shop.tabBtn[i], () => shop.SetTab(tab));
        }
        ResultPanel result = Add<ResultPanel>(null, "ResultPanel");
        QuitPanel quit = Add<QuitPanel>(null, "QuitPanel");
        VSPanel vs = Add<VSPanel>(null, "VSPanel");
        TestRagdoll ragdoll = Add<TestRagdoll>(null, "Ragdoll");
        ragdoll.gameObject.AddComponent<Animator>();
        foreach (Component c in new Component[] { timerAds, top, shop, result, quit, vs, ragdoll })
        {
            c.gameObject.SetActive(true);
        }

        GameObject shell = Make(null, "Shell");
        // Fill leaves TopMenu's top and StartMenu's mainui unset. ShopSceneMenu's sceneList is
        // instead built below from the scene inventory.
        Add<TopMenu>(shell, "TopMenu", "top");
        Add<StartMenu>(shell, "StartMenu", "mainui");
        GameMenu gameMenu = Add<GameMenu>(shell, "GameMenu");
        Add<ShopRoleMenu>(shell, "ShopRoleMenu").headerIndex = 0;
        Add<ShopBallMenu>(shell, "ShopBallMenu").headerIndex = 0;
        ShopSceneMenu sceneMenu = Add<ShopSceneMenu>(shell, "ShopSceneMenu", "sceneList");
        sceneMenu.headerIndex = 0;
        sceneMenu.sceneList = new List<GameObject>();
        for (int i = 0; i < _Scripts.CsvDataUtil.CsvUtils.GetInventoryKey(E_InventoryType.Scene).Count; i++)
        {
            // Makes one child per scene inventory key: Scene0, Scene1 and so on.
            sceneMenu.sceneList.Add(Make(sceneMenu.gameObject, "Scene" + i));
        }
        Add<ShopHeader>(shell, "ShopHeader");

        ShellManager manager = shell.AddComponent<ShellManager>();
        // ShellManager goes on only after all menus exist on the shell. activeMenu is left unset
        // by Fill.
        Fill(manager, "activeMenu");
        // Under the game menu, the in-game score dialog can be active in the hierarchy only while
        // the game menu is.
        manager.dialogScoreInGame.transform.parent = gameMenu.transform;
        DialogSetting setting = manager.dialogSetting;
        Bind(setting.sound.gameObject.AddComponent<Button>(), () => setting.ToggleBtn(true));
        Bind(setting.vibrate.gameObject.AddComponent<Button>(), () => setting.ToggleBtn(false));
        GameObject unlock = manager.unlockItem.gameObject;
        unlock.AddComponent<UITweener>();
        unlock.AddComponent<AnimatedColor>();
        unlock.AddComponent<AnimatedAlpha>();
        unlock.AddComponent<AnimatedWidget>();
        Fill(unlock.AddComponent<TargetLabelPicPos>());
        Bind(manager.dialogScore.retryBtn, manager.dialogScore.RetryAction);
        foreach (UIDialog dialog in new UIDialog[] { manager.dialogInfo, manager.dialogScore, manager.dialogGetMoney })
        {
            // Each close button is active itself, but its dialog starts inactive, so a click is
            // refused until the dialog shows.
            Button close = Add<Button>(dialog.gameObject, "close");
            close.gameObject.SetActive(true);
            Bind(close, dialog.CloseAction);
        }
        shell.SetActive(true);
    }

    /// <summary>A new object, inactive until its components are filled.</summary>
    static GameObject Make(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        if (parent != null)
        {
            go.transform.parent = parent.transform;
        }
        return go;
    }

    static T Add<T>(GameObject parent, string name, params string[] skip) where T : Component
    {
        T c = Make(parent, name).AddComponent<T>();
        // Fill runs while the new object is still inactive.
        Fill(c, skip);
        return c;
    }

    static void Bind(Button button, UnityEngine.Events.UnityAction action)
    {
        button.onClick.AddListener(action);
    }

    /// <summary>Gives each empty public reference field a blank child object of the field's name, with
    /// the component it asks for, as a saved scene holds them; the skipped ones the code finds itself.</summary>
    static void Fill(Component c, params string[] skip)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            // A field is filled only when it is public, not NonSerialized, still null, and of type
            // GameObject, Sprite or Component, or an array of one of those.
            if (Array.IndexOf(skip, f.Name) >= 0 || f.IsDefined(typeof(NonSerializedAttribute)) || f.GetValue(c) != null
                || !(type == typeof(GameObject) || type == typeof(Sprite) || type.IsSubclassOf(typeof(Component))))
            {
                continue;
            }
            if (!f.FieldType.IsArray)
            {
                f.SetValue(c, Blank(c, type, f.Name));
                continue;
            }
            int size;
            // Arrays get three entries unless listed in arraySizes. Each element's name adds its
            // index, for example fakeRankItem0 to fakeRankItem5.
            Array array = Array.CreateInstance(type, arraySizes.TryGetValue(f.Name, out size) ? size : 3);
            for (int i = 0; i < array.Length; i++)
            {
                array.SetValue(Blank(c, type, f.Name + i), i);
            }
            f.SetValue(c, array);
        }
    }

    static object Blank(Component owner, Type type, string name)
    {
        if (type == typeof(Sprite))
        {
            // A Sprite needs no object, so only its name is set.
            return new Sprite { name = name };
        }
        GameObject go = new GameObject(name);
        go.transform.parent = owner.transform;
        if (type == typeof(Button))
        {
            go.AddComponent<Image>();
        }
        // Strips trailing digits 0 to 5 so array entries map back to their field, for example
        // upObj2 to upObj.
        string field = name.TrimEnd('0', '1', '2', '3', '4', '5');
        if (extras.ContainsKey(field))
        {
            go.AddComponent(extras[field]);
        }
        // A GameObject field gets the object itself, with any extra component already attached.
        if (type == typeof(GameObject))
        {
            return go;
        }
        // Reuses a component that an extra already added, such as UILabel for a field named label,
        // instead of adding a second one.
        Component c = go.GetComponent(type) ?? go.AddComponent(type);
        // Filling recurses, so the new component's own empty references get blanks too.
        Fill(c);
        // These four types start inactive, and Program.Screen reports the same types as open
        // dialogs.
        if (c is UIDialog || c is DialogSetting || c is RankPanel || c is UnlockItem)
        {
            go.SetActive(false);
        }
        return c;
    }
}
