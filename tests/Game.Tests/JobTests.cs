/*
 * Walks through the game's user-facing jobs end to end. Each test seeds saved data with Set or the
 * inventory calls, then builds the scene. It drives the scene with command strings, clicks, key
 * holds and Wait, and checks menus, labels, active objects and saved values. Objects are found by
 * hierarchy path, so renaming a scene object breaks the matching asserts. Prices, rank awards and
 * unlock rules come from the game's data tables, and the expected numbers here follow from them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using _Scripts.UI._UIBase;

/// <summary>One test a job, run through the host's scene and commands.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void StartScreenShowsRoleRankAndTopBar()
    {
        Set(LocalDataType.Exp, 50);
        Set(LocalDataType.Money, 70);
        LocalDataManager.SetInventoryId(E_InventoryType.Scene, 3);
        // A true flag marks ball 2 as new as well as owned, and that is what lights the start
        // menu's red point checked below.
        LocalDataManager.SetInventoryFlag(E_InventoryType.Ball, 2, true);
        Build();
        Wait(0.1f);
        Assert.Equal("StartMenu", Menu());
        Assert.Equal("Free01", Game.shopRoot.GetComponentInChildren<Animator>().state);
        Assert.Equal("青铜", Text("Shell/StartMenu/labelName"));
        Assert.Equal("5/30", Text("Shell/StartMenu/labelInfo"));
        Assert.Equal("rank_logo_0", Find("Shell/StartMenu/rankLogo").GetComponent<UISprite>().spriteName);
        Assert.True(Active("Shell/StartMenu/levelObj2"));
        Assert.False(Active("Shell/StartMenu/levelObj0"));
        Assert.True(Active("Shell/StartMenu/redPoint"));
        // Scene id 3, chosen above, is the roof scene, instantiated under Bg.
        Assert.True(Active("Bg/Scene_Roof(Clone)"));
        Assert.Equal("70", Text("topPanel/moneyText"));
        Assert.True(Active("topPanel/settingBtn"));
        Assert.False(Active("topPanel/backBtn"));
    }

    [Fact]
    public void SettingsToggleSoundAndVibration()
    {
        Build();
        Do("call TopPanel.SettingAction");
        DialogSetting setting = ShellManager.Instance.dialogSetting;
        Assert.True(setting.gameObject.activeSelf);
        Assert.True(Playing(SoundIds.Bgm_ui));
        // Each click on sound flips the saved setting, stops or restarts the UI music, and swaps
        // the button to sprite 1 for off or sprite 0 for on.
        Do("click Shell/dialogSetting/sound");
        Assert.False(LocalDataManager.isSound());
        Assert.False(Playing(SoundIds.Bgm_ui));
        Assert.Same(setting.spSound[1], setting.sound.sprite);
        Do("click Shell/dialogSetting/sound");
        Assert.True(Playing(SoundIds.Bgm_ui));
        Assert.Same(setting.spSound[0], setting.sound.sprite);
        Do("click Shell/dialogSetting/vibrate");
        Assert.False(LocalDataManager.isVibrating());
        Assert.Same(setting.spVib[1], setting.vibrate.sprite);
        // Reopening through MainUIMenu.ShowSetting checks that the second entry point shows the
        // same dialog object.
        Do("close Shell/dialogSetting");
        Do("call MainUIMenu.ShowSetting");
        Assert.True(setting.gameObject.activeSelf);
    }

    [Fact]
    public void ShopBuysSelectsAndShowsUnlocksOfRoles()
    {
        Set(LocalDataType.Money, 250);
        Build();
        Do("call MainUIMenu.ShopAction");
        Assert.Equal("ShopRoleMenu", Menu());
        Assert.True(Active("ShopPanel"));
        // With only the starting role owned, one step right reaches role 2, priced 200. Buying it
        // from 250 leaves 50 and marks it new.
        Do("click ShopPanel/right");
        Assert.Equal("200", Text("ShopPanel/Buyprice"));
        Do("click ShopPanel/buy");
        Assert.Equal(50, Data(LocalDataType.Money));
        Assert.True(LocalDataManager.IsHaveInventory(E_InventoryType.Role, 2));
        Assert.True(Active("ShopPanel/newPoint"));
        Do("click ShopPanel/select");
        Assert.Equal(2, LocalDataManager.GetInventoryId(E_InventoryType.Role));
        Assert.True(Active("ShopPanel/selected"));
        // The next role can't be bought with money, so only the locked marker shows. The one after
        // shows its win requirement and the current progress.
        Do("click ShopPanel/right");
        Assert.True(Active("ShopPanel/unBuy"));
        Assert.False(Active("ShopPanel/buy"));
        Do("click ShopPanel/right");
        Assert.Equal("赢得比赛 3 次", Text("ShopPanel/textInfo"));
        Assert.Equal("0/3", Text("ShopPanel/number"));
        // A 30-unit horizontal drag turns the shown model to a yaw of -30. It reads back as 330
        // because euler angles are kept in 0 to 360, and the band allows for float error.
        Do("drag Shell/ShopRoleMenu/box 30 0");
        Assert.InRange(ShopItemObj("ShopRoleMenu").GetComponent<ShopItem>().GetCurrentObj().transform.localEulerAngles.y, 329.9f, 330.1f);
    }

    [Fact]
    public void ShopBrowsesBallsAndScenes()
    {
        Build();
        Do("call MainUIMenu.ShopAction");
        // Tab 1 is the ball tab.
        Do("call ShopPanel.SetTab 1");
        Assert.Equal("ShopBallMenu", Menu());
        Assert.True(Active("GameManager/shopRoot/Ball_Classic(Clone)"));
        Do("call shopManager.SceneAction");
        Assert.Equal("ShopSceneMenu", Menu());
        // Stepping right only previews the next scene, still locked, in place of the owned street.
        // Going back restores the street.
        Do("click ShopPanel/right");
        Assert.True(Active("Bg/Scene_Beach(Clone)"));
        Assert.False(Active("Bg/Scene_Street(Clone)"));
        Assert.True(Active("Shell/ShopSceneMenu/mainController/ShopItem(Clone)/lockObj"));
        Do("drag Shell/ShopSceneMenu/box 100 0");
        Wait(2);
        // The wide band allows the camera to still be moving in the two seconds after the drag.
        Assert.InRange(Find("Camera").transform.localEulerAngles.y, 15f, 25f);
        Do("call TopPanel.BackAction");
        Assert.True(Active("Bg/Scene_Street(Clone)"));
        Assert.False(Active("Bg/Scene_Beach(Clone)"));
    }

    [Fact]
    public void BackAndEscapeGoBackOrCloseTheDialog()
    {
        Build();
        Do("call MainUIMenu.ShopAction");
        // BackAction from a shop tab returns straight to the start menu and hides the shop panel.
        Do("call ShopPanel.SetTab 2");
        Do("call TopPanel.BackAction");
        Assert.Equal("StartMenu", Menu());
        Assert.False(Active("ShopPanel"));
        Do("call StartMenu.ShopAction");
        // Escape does the same from the shop. With a dialog open, it closes just the dialog and
        // leaves the menu unchanged.
        Do("key Escape 0");
        Assert.Equal("StartMenu", Menu());
        Do("call MainUIMenu.InfoAction");
        Do("key Escape 0");
        Assert.False(Active("Shell/dialogInfo"));
        Assert.Equal("StartMenu", Menu());
        // The message must appear somewhere in the console output captured along these back and
        // escape paths.
        Assert.Contains("AD Exit", log.ToString());
    }

    [Fact]
    public void RankListShowsTopRowsTheMarkerAndThePlayer()
    {
        Build();
        Do("call MainUIMenu.RankAction");
        // The expected row texts below are derived from this place, so they hold whatever place
        // the fake ranking gives.
        int place = Game.fakeRankManager.GetPlayerRank();
        Assert.True(place > 100);
        Assert.Equal("0", Text("Shell/rankPanel/wrapContent/Item_0/rank"));
        // Row objects keep their names while the list scrolls, so after each drag Item_0 and
        // Item_9 hold rows further down the ranking.
        Do("drag Shell/rankPanel/wrapContent 0 9100");
        Assert.Equal((place - 125) + " 位置", Text("Shell/rankPanel/wrapContent/Item_9/pos"));
        Do("drag Shell/rankPanel/wrapContent 0 3400");
        RankItem row = Find("Shell/rankPanel/wrapContent/Item_0").GetComponent<RankItem>();
        Assert.Equal("玩家0", row.name.text);
        Assert.Same(row.sprite1, row.bg.sprite);
        Assert.Equal("0", Text("Shell/rankPanel/wrapContent/Item_9/score"));
    }

    [Fact]
    public void InfoDialogOpensAndCloses()
    {
        Build();
        Do("call StartMenu.InfoAction");
        Assert.True(Active("Shell/dialogInfo"));
        Do("click Shell/dialogInfo/close");
        Assert.False(Active("Shell/dialogInfo"));
    }

    [Fact]
    public void CoinsComeFromAdsAndTheTimer()
    {
        Build();
        // The rewarded ad pays 50 straight away, but the timed coin button stays unclickable until
        // its wait is over.
        Do("call MainUIMenu.ShowAD");
        Assert.Equal(50, Data(LocalDataType.Money));
        Assert.Equal("not clickable: mainui/GetCoins", Do("click mainui/GetCoins"));
        // After 120 s the button pays 30 more, 80 in all. The top bar keeps showing 50 until the
        // money dialog is closed and 0.6 s have passed.
        Wait(120);
        Do("click mainui/GetCoins");
        Assert.Equal(80, Data(LocalDataType.Money));
        Assert.Equal("+30", Text("Shell/dialogGetMoney/labelMoney"));
        Wait(1);
        Assert.Equal("50", Text("topPanel/moneyText"));
        Do("click Shell/dialogGetMoney/close");
        Wait(0.6f);
        Assert.Equal("80", Text("topPanel/moneyText"));
        Assert.False(Find("mainui/GetCoins").GetComponent<Button>().interactable);
        // With both ad kinds unavailable, finishing an ad leaves the timer text reading No Ads.
        Advertisements.Instance.rewardVideoAvailable = false;
        Advertisements.Instance.interstitialAvailable = false;
        Find("mainui").GetComponent<_Scripts.UI.TimerAds>().AdDone();
        Assert.Equal("No Ads", Text("mainui/timertxt"));
    }

    [Fact]
    public void TutorialTakesTwoDunksThenTimeModeFollows()
    {
        Build();
        // With no Tutor value saved, starting play opens the tutorial with the player as the only
        // actor.
        Do("call MainUIMenu.StartAction");
        Assert.Equal(E_ModeStateType.Tutorial, Game.modeManager.type);
        Assert.Single(Game.actors);
        // Holding up for 4 s adds a second actor. Holding it 5 s more saves the Tutor flag and
        // switches to time mode with six actors.
        Do("key UpArrow 4");
        Assert.Equal(2, Game.actors.Count);
        Do("key UpArrow 5");
        Assert.True(LocalDataManager.GetLocalData(LocalDataType.Tutor, false));
        Assert.Equal(E_ModeStateType.Time, Game.modeManager.type);
        Assert.Equal(6, Game.actors.Count);
    }

    [Fact]
    public void TimeModeDunkScoresResetsAndTimeUpShowsTheScore()
    {
        Build();
        StartMatch();
        // With gameTypeNum at 2, the first run past the time limit below restarts the clock,
        // bringing gameTime back within 0 to 2. Only the second run past it ends the match.
        Game.modeManager.modeState.gameTypeNum = 2;
        Assert.Equal(6, Game.actors.Count);
        // Holding up shows the direction marker after 1 s. Another 3 s finish a dunk that scores 1
        // : 0 and saves one point for the player.
        Input.SetKey(KeyCode.UpArrow, true);
        Wait(1);
        Assert.True(Game.dirObj.activeSelf);
        Wait(3);
        Input.SetKey(KeyCode.UpArrow, false);
        Assert.Equal("1 : 0", Text("Shell/GameMenu/labelScore"));
        Assert.Equal(1, Data(LocalDataType.Score));
        Assert.Equal(1, Data(LocalDataType.ScoreByPlayer));
        Assert.True(Active("Shell/GameMenu/dialogScoreInGame"));
        // After the score dialog's 2 s, play resumes with the player moved back to (0, 0, -10).
        Wait(2);
        Assert.Equal(GameManager.E_State.Game, Game.State);
        Assert.Equal(new Vector3(0, 0, -10), Game.actors[0].transform.position);
        Game.gameTime = 59;
        Wait(2);
        Assert.Equal(GameManager.E_State.Game, Game.State);
        Assert.InRange(Game.gameTime, 0, 2);
        Game.gameTime = 59;
        Wait(2);
        Assert.Equal("胜利 1 : 0", Text("Shell/dialogScore/labelScore"));
        Assert.False(Active("Shell/dialogScore/retryBtn"));
        // The win hides retry, which only a tie offers, and pauses the game with a time scale of
        // 0.
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ResultAddsExpLevelsUpAndReturnsToStart()
    {
        // 15 exp plus the 10 this win adds gives 25, which reaches rank 2. That rank's flag is
        // saved once, and its table award of 15 is paid as money.
        Set(LocalDataType.Exp, 15);
        Build();
        Assert.True(Active("Shell/StartMenu/handObj"));
        StartMatch();
        ShellManager.Instance.ShowDialogScore(true, null, 1, 0);
        Do("click Shell/dialogScore/close");
        Assert.Equal(25, Data(LocalDataType.Exp));
        Assert.Equal(1, Data(LocalDataType.Game));
        Assert.Equal(1, LocalDataManager.GetLocalData(LocalDataType.RankFlag + "2"));
        Assert.Equal(15, Data(LocalDataType.Money));
        Assert.Equal(1, Data(LocalDataType.FiveWin));
        Assert.Equal("+10", Text("Shell/dialogResult/labelNum"));
        Assert.Equal("xingxing", Find("Shell/dialogResult/star1").GetComponent<UISprite>().spriteName);
        Assert.True(Find("Shell/dialogResult/levelObj1").activeSelf);
        // The result dialog animates for several seconds before the new rank name, progress, award
        // and money labels settle.
        Wait(6);
        Assert.Equal("青铜 II", Text("Shell/dialogResult/labelName"));
        Assert.Equal("5/25", Text("Shell/dialogResult/labelInfo"));
        Assert.Equal("+15", Text("ResultPanel/gemNum"));
        Assert.Equal("15", Text("Shell/dialogResult/upLabelMoney"));
        Do("click ResultPanel/conbtn");
        Wait(1);
        Assert.Equal("StartMenu", Menu());
        Assert.False(Active("Shell/StartMenu/handObj"));
        Assert.False(Active("ResultPanel"));
        // Continuing returns to the start menu, hides the result panel and the guide hand shown
        // before the match, and puts the camera back at its start position.
        Assert.Equal(new Vector3(0, 3, -372), Find("Camera").transform.position);
    }

    [Fact]
    public void WinsUnlockAnItemAndViewingItClearsItsPoint()
    {
        // Two saved wins plus the one below make three, role 4's requirement, so the win unlocks
        // it and shows the unlock popup.
        Set(LocalDataType.Win, 2);
        Build();
        Game.statusManager.StatusWin(true);
        Assert.True(LocalDataManager.IsHaveInventory(E_InventoryType.Role, 4));
        Assert.True(Active("Shell/unlockItem"));
        Do("call MainUIMenu.ShopAction");
        Assert.True(Active("Shell/ShopHeader/redPoint0"));
        Assert.True(Active("ShopPanel/Rpoint"));
        // Stepping onto role 4 in the shop clears its new flag and the header red point, while the
        // item's own new marker stays on.
        Do("click ShopPanel/right");
        Assert.False(LocalDataManager.IsNewInventory(E_InventoryType.Role, 4));
        Assert.True(Active("ShopPanel/newPoint"));
        Assert.False(Active("Shell/ShopHeader/redPoint0"));
    }

    [Fact]
    public void WallPutsAnActorInwardAndBumpsItBack()
    {
        Build();
        StartMatch();
        Actor actor = Game.actors[0];
        // The actor starts at x 49.5, facing +x beyond the wall. One frame puts it 10 units inward
        // at 39.5 and starts a bump, which carries it below x 30 within 2 s before it goes idle.
        actor.transform.position = new Vector3(49.5f, 0, 0);
        actor.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
        Engine.Tick(Program.Frame);
        Assert.Equal(39.5f, actor.transform.position.x, 2);
        Assert.Equal(E_MoveType.Bump, actor.MoveType);
        Wait(2);
        Assert.True(actor.transform.position.x < 30);
        Assert.Equal(E_MoveType.Idle, actor.MoveType);
    }

    [Fact]
    public void RagdollFollowsJKAndF()
    {
        Build();
        Rigidbody body = Find("Ragdoll/body").GetComponent<Rigidbody>();
        Animator animator = Find("Ragdoll").GetComponent<Animator>();
        Assert.False(body.useGravity);
        // J held for 0.5 s hands the body to physics: the animator stops and the body falls below
        // 0. K restores the animator in Idle with gravity off, and F adds 1000 to the body's
        // upward velocity.
        Do("key J 0.5");
        Assert.False(animator.enabled);
        Assert.True(body.transform.position.y < 0);
        Do("key K 0");
        Assert.True(animator.enabled);
        Assert.Equal("Idle", animator.state);
        Assert.False(body.useGravity);
        float before = body.velocity.y;
        Do("key F 0");
        Assert.Equal(before + 1000, body.velocity.y, 1);
    }

    [Fact]
    public void WidgetHelpersApplyTheirValues()
    {
        Build();
        GameObject unlock = Find("Shell/unlockItem");
        UIWidget widget = unlock.GetComponent<UIWidget>();
        // StartUnlock copies the helper values onto the widget, and the fractional width 10.5
        // arrives as 10. After that, each frame copies them again, as the tick below shows.
        unlock.GetComponent<AnimatedAlpha>().alpha = 0.3f;
        unlock.GetComponent<AnimatedWidget>().width = 10.5f;
        ShellManager.Instance.StartUnlock();
        Assert.Equal(0.3f, widget.alpha);
        Assert.Equal(10, widget.width);
        unlock.GetComponent<AnimatedAlpha>().alpha = 0.6f;
        unlock.GetComponent<AnimatedColor>().color = new Color(1, 0, 0);
        Engine.Tick(Program.Frame);
        Assert.Equal(0.6f, widget.alpha);
        Assert.Equal(0, widget.color.g);
        Do("call TargetLabelPicPos.SetLabel 新");
        Assert.Equal("新", Text("Shell/unlockItem/label"));
        // Direction gives the normalized vector from the first point to the second, and Flat
        // zeroes y.
        Assert.Equal(Vector3.forward, Vector3.zero.Direction(new Vector3(0, 0, 5)));
        Assert.Equal(new Vector3(1, 0, 3), new Vector3(1, 2, 3).Flat());
    }

    [Fact]
    public void SelfHidingPanelsKeepTheirInstance()
    {
        Build();
        // Each panel's static instance points at its scene component, even though every one of
        // these panels is inactive after Build.
        Assert.Same(Find("QuitPanel").GetComponent<QuitPanel>(), QuitPanel.qp);
        Assert.Same(Find("VSPanel").GetComponent<VSPanel>(), VSPanel.vsp);
        Assert.Same(Find("ResultPanel").GetComponent<ResultPanel>(), ResultPanel.rp);
        Assert.Same(Find("ShopPanel").GetComponent<ShopPanel>(), ShopPanel.sp);
        Assert.False(Active("QuitPanel") || Active("VSPanel") || Active("ResultPanel") || Active("ShopPanel"));
    }
}
