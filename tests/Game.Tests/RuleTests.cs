/*
 * Checks the smaller rules the jobs rely on, mostly by calling managers directly rather than
 * through clicks. It covers win counting, unlock thresholds, buying, shop order, the back key
 * stack, ties, result awards, AI and movement states, the fake ranking and the saved new-item
 * lists. Like the job tests, each test seeds saved data, calls Build and asserts on saved values,
 * objects or labels.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using _Scripts.CsvDataUtil;
using _Scripts.UI._UIBase;

/// <summary>The rules, branches and error paths the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void WinStreakResetsOnALossWhileMaxStreakKeepsTheBest()
    {
        Build();
        StatusManager status = Game.statusManager;
        // Win, win, loss, win: the loss resets the streak, so it ends at 1, while the best streak
        // of 2 is kept.
        status.StatusWin(true);
        status.StatusWin(true);
        status.StatusWin(false);
        status.StatusWin(true);
        Assert.Equal(3, Data(LocalDataType.Win));
        Assert.Equal(1, Data(LocalDataType.WinStreak));
        Assert.Equal(2, Data(LocalDataType.MaxStreak));
    }

    [Fact]
    public void RankUnlocksAtOrAboveItsPlaceOthersAtOrAboveTheirCount()
    {
        Build();
        // Rank unlocks compare a place, where lower is better, so place 51 misses role 7's limit
        // of 50 and place 50 meets it. Exp unlocks need at least 50, so 49 fails.
        UnlockManager.Instance.Unlock(E_UnlockType.Rank, 51);
        Assert.False(LocalDataManager.IsHaveInventory(E_InventoryType.Role, 7));
        UnlockManager.Instance.Unlock(E_UnlockType.Rank, 50);
        Assert.True(LocalDataManager.IsHaveInventory(E_InventoryType.Role, 7));
        UnlockManager.Instance.Unlock(E_UnlockType.Exp, 49);
        Assert.False(LocalDataManager.IsHaveInventory(E_InventoryType.Role, 5));
        UnlockManager.Instance.Unlock(E_UnlockType.Exp, 50);
        Assert.True(LocalDataManager.IsHaveInventory(E_InventoryType.Role, 5));
    }

    [Fact]
    public void BuyNeedsEnoughMoneyAndAMoneyItem()
    {
        Set(LocalDataType.Money, 199);
        Build();
        // 199 is one short of role 2's price of 200. Role 4 is unlocked by wins, so even 10000
        // can't buy it, and a failed buy takes no money.
        Assert.False(UnlockManager.Instance.Buy(E_InventoryType.Role, 2));
        Set(LocalDataType.Money, 10000);
        Assert.False(UnlockManager.Instance.Buy(E_InventoryType.Role, 4));
        Assert.Equal(10000, Data(LocalDataType.Money));
        Assert.False(LocalDataManager.IsHaveInventory(E_InventoryType.Role, 2) || LocalDataManager.IsHaveInventory(E_InventoryType.Role, 4));
    }

    [Fact]
    public void ShopListsOwnedItemsFirstAndHidesTheArrowsAtTheEnds()
    {
        // A false flag owns role 3 without marking it new.
        LocalDataManager.SetInventoryFlag(E_InventoryType.Role, 3, false);
        Build();
        Do("call MainUIMenu.ShopAction");
        ShopItem item = ShopItemObj("ShopRoleMenu").GetComponent<ShopItem>();
        Assert.False(Active("ShopPanel/left"));
        // One step right lands on role 3 rather than role 2, as it did in the buying job, because
        // owned items come first. After five more steps the index is 7, the last, and the right
        // arrow hides.
        Do("click ShopPanel/right");
        Assert.Equal(3, item.GetCurrentIndex());
        Assert.True(Active("ShopPanel/select"));
        for (int i = 0; i < 5; i++)
        {
            Do("click ShopPanel/right");
        }
        Assert.Equal(7, item.GetCurrentIndex());
        Assert.False(Active("ShopPanel/right"));
        Assert.True(Active("ShopPanel/left"));
    }

    [Fact]
    public void BackKeyClosesTheNewestDialogAndKeepsOneWithoutUIDialog()
    {
        Build();
        BackKeyManager keys = BackKeyManager.Instance;
        ShellManager.Instance.dialogInfo.Show();
        ShellManager.Instance.dialogGetMoney.Show();
        // ProcessPopups closes only the newest dialog and leaves the info dialog below it open.
        keys.ProcessPopups();
        Assert.False(ShellManager.Instance.dialogGetMoney.gameObject.activeSelf);
        Assert.True(ShellManager.Instance.dialogInfo.gameObject.activeSelf);
        GameObject plain = new GameObject("plain");
        keys.AddToStack(plain);
        keys.AddToStack(plain);
        // ProcessPopups leaves an entry without a UIDialog on the stack. Popping and removing the
        // plain object clear it, so the next call reaches the info dialog and closes it.
        keys.ProcessPopups();
        Assert.Same(plain, keys.PopFromStack()._obj);
        keys.RemoveFromStack(plain);
        keys.ProcessPopups();
        Assert.False(ShellManager.Instance.dialogInfo.gameObject.activeSelf);
        Assert.False(keys.isHasDialog());
    }

    [Fact]
    public void TieIsALossWithARetryOfThirtySecondsAndOneLastThreeSecondsSound()
    {
        Build();
        StartMatch();
        // Starting at 56.5 s and waiting 5 s crosses the last-three-seconds mark once and ends the
        // match at 0 : 0. A tie is recorded as a win for the enemy team.
        Game.gameTime = 56.5f;
        Wait(5);
        Assert.Equal(1, log.ToString().Split("last 3 sec").Length - 1);
        Assert.Equal(E_TeamType.Enmey, Game.lastWinTeamType);
        Assert.Equal("失败 0 : 0", Text("Shell/dialogScore/labelScore"));
        float time = Game.gameTime;
        Do("click Shell/dialogScore/retryBtn");
        Assert.Equal(1, Time.timeScale);
        // Retry takes 30 s off the clock, with the band allowing for part of a frame, unpauses the
        // game and hides the score dialog.
        Assert.InRange(Game.gameTime, time - 30, time - 29.9f);
        Assert.False(Active("Shell/dialogScore"));
        Assert.Equal(GameManager.E_State.Game, Game.State);
    }

    [Fact]
    public void ResultAtTheTopRankShowsTheTotalExpOnAFullBar()
    {
        // At the top rank the info label shows total exp, 415, instead of a progress pair. The bar
        // is full and money stays at 0.
        Set(LocalDataType.Exp, 400);
        Build();
        StartMatch();
        ShellManager.Instance.ShowDialogScore(true, null, 1, 0);
        Do("click Shell/dialogScore/close");
        Wait(2);
        Assert.Equal("415", Text("Shell/dialogResult/labelInfo"));
        Assert.Equal("黄金 III", Text("ResultPanel/level"));
        Assert.Equal(1, ResultPanel.rp.se.fillAmount);
        Assert.Equal(0, Data(LocalDataType.Money));
    }

    [Fact]
    public void ResultAwardBelowTenCountsUpByOne()
    {
        // The rank row is shared table data, so finally puts the award back whatever the asserts
        // do. An award of 5 is below ten, the case the test name covers.
        _Scripts.CsvData.Rank rank = CsvUtils.GetRank(2);
        int award = rank.award;
        rank.award = 5;
        try
        {
            Set(LocalDataType.Exp, 15);
            Build();
            StartMatch();
            ShellManager.Instance.ShowDialogScore(true, null, 1, 0);
            Do("click Shell/dialogScore/close");
            Wait(6);
            Assert.Equal("+5", Text("ResultPanel/gemNum"));
            Assert.Equal("5", Text("Shell/dialogResult/upLabelMoney"));
        }
        finally
        {
            rank.award = award;
        }
    }

    [Fact]
    public void AIStepsBackFromTheEdgeAndStandsStillInTestMode()
    {
        Build();
        StartMatch();
        Actor ai = Game.actors[4];
        // The ball is beyond the AI, near the edge. In test mode the AI doesn't move; once isTest
        // is cleared it steps inward, to a larger x.
        ai.transform.position = new Vector3(-34.5f, 0, 0);
        Ball.Instance.transform.position = new Vector3(-45, 0, 0);
        Wait(0.5f);
        Assert.Equal(-34.5f, ai.transform.position.x);
        Game.isTest = false;
        Ball.Instance.transform.position = new Vector3(-45, 0, 0);
        Wait(0.5f);
        Assert.True(ai.transform.position.x > -34.5f);
    }

    [Fact]
    public void HoldIgnoresRunningButNotIdle()
    {
        Build();
        StartMatch();
        Actor actor = Game.actors[0];
        Animator animator = actor.GetComponent<Animator>();
        // Once the actor is in Hold, setting running or sprinting is ignored, while Idle is
        // accepted and switches the animator state too.
        actor.MoveType = E_MoveType.Hold;
        actor.MoveType = E_MoveType.Runing;
        actor.MoveType = E_MoveType.Sprinting;
        Assert.Equal(E_MoveType.Hold, actor.MoveType);
        Assert.Equal("Hold", animator.state);
        actor.MoveType = E_MoveType.Idle;
        Assert.Equal(E_MoveType.Idle, actor.MoveType);
        Assert.Equal("Idle", animator.state);
    }

    [Fact]
    public void FakeRankIsBestFirstWithThePlayerInIt()
    {
        // RankFirst is used as the player's id and Exp as the player's score. The place is
        // 1-based, so the player's row is at place - 1.
        Set(LocalDataType.RankFirst, 7777);
        Set(LocalDataType.Exp, 200);
        Build();
        List<RankNode> list = Game.fakeRankManager.GetRankList(0);
        for (int i = 1; i < list.Count; i++)
        {
            Assert.True(list[i - 1].score >= list[i].score);
        }
        int place = Game.fakeRankManager.GetPlayerRank();
        Assert.Equal(7777, list[place - 1].id);
        Assert.Equal(200, list[place - 1].score);
        // Passing 1000 gives a list whose top score is higher than the top score with 0.
        Assert.True(Game.fakeRankManager.GetRankList(1000)[0].score > list[0].score);
    }

    [Fact]
    public void NewItemListsAddOnceAndRemove()
    {
        Build();
        // The first ball key in the table is owned from the start.
        Assert.True(LocalDataManager.IsHaveInventory(E_InventoryType.Ball, CsvUtils.GetInventoryKey(E_InventoryType.Ball)[0]));
        // Flagging ball 3 twice lists it once in NewBall. A false flag owns ball 4 without listing
        // it, and no role is listed.
        LocalDataManager.SetInventoryFlag(E_InventoryType.Ball, 3, true);
        LocalDataManager.SetInventoryFlag(E_InventoryType.Ball, 3, true);
        LocalDataManager.SetInventoryFlag(E_InventoryType.Ball, 4, false);
        Assert.Equal(new[] { 3 }, LocalDataManager.GetIntArray(LocalDataType.NewBall));
        Assert.Empty(LocalDataManager.GetIntArray(LocalDataType.NewRole));
        // Removing the new mark leaves ownership in place.
        LocalDataManager.RemoveNewInventory(E_InventoryType.Ball, 3);
        Assert.False(LocalDataManager.IsNewInventory(E_InventoryType.Ball, 3));
        Assert.True(LocalDataManager.IsHaveInventory(E_InventoryType.Ball, 3));
    }

    [Fact]
    public void RankItemMarkerRowAndNegativeScore()
    {
        Build();
        RankItem item = Object.Instantiate(Resources.Load("UI/Item/RankItem") as GameObject).GetComponent<RankItem>();
        // Without the marker flag, the row shows the id as its place and hides the background.
        // With it, a negative score shows as 0, the place is hidden and the background uses
        // sprite2.
        item.Set(100, new RankNode { id = 42, score = 5 }, false);
        Assert.Equal("42 位置", item.pos.text);
        Assert.False(item.bg.gameObject.activeSelf);
        item.Set(100, new RankNode { id = 3, score = -8 }, true);
        Assert.Equal("0", item.score.text);
        Assert.False(item.pos.gameObject.activeSelf);
        Assert.Same(item.sprite2, item.bg.sprite);
    }
}
