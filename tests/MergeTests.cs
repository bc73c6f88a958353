/*
 * Drives the merge screen through the scene test base and checks four mechanisms: flying reward
 * pieces from UIMgr.CollectCoin and the heart button, the timed gift box that drops a ball into
 * the first park, the GoalPool object pool fed by GoalControl's LaunchBall, and the LayoutPark
 * grid that places the active parks. Each test calls ToMerge before acting, some after seeding
 * AppData. Tests then act through clicks, direct calls or Driver.Wait and read back the shared
 * singletons (AppData.Instance, UserData._instance, UIMgr.Instance) that the game code writes.
 */
using System;
using System.Linq;
using SonicBloom.Koreo;
using UnityEngine;
using Xunit;

public class MergeTests : SceneTest
{
    /// <summary>
    /// Counts clones of a prefab anywhere under UIMgr, inactive ones included because of the true
    /// argument, so a count of 0 means the pieces are no longer under UIMgr at all, not merely
    /// hidden.
    /// </summary>
    static int Pieces(string prefab) => UIMgr.Instance.GetComponentsInChildren<Transform>(true).Count(t => t.name == prefab + "(Clone)");
    /// <summary>
    /// Used as the start point of every CollectCoin call in this file.
    /// </summary>
    static Transform Start => UIMgr.Instance.coinText.transform;

    [Fact]
    public void Collect_HeartsFromXinBtnFlyToTheirEndAndAdd()
    {
        ToMerge();
        Click("CheckBtn");
        Click("XinBtn");
        // The heart button spawns two heart pieces at once; two seconds later none are left, two
        // hearts have been added, and both the UIMgr and CheckLayer labels read "2".
        Assert.Equal(2, Pieces("xinObj"));
        Driver.Wait(2);
        Assert.Equal(0, Pieces("xinObj"));
        Assert.Equal(2, AppData.Instance._xinNum, 9);
        Assert.Equal("2", UIMgr.Instance.xinText.text);
        Assert.Equal("2", CheckLayer._instance.xinT.text);
    }

    [Fact]
    public void Collect_PiecesShareTheRewardAndTheActionRunsOnce()
    {
        ToMerge();
        UIMgr ui = UIMgr.Instance;
        int runs = 0;
        double seen = -1;
        // With 2 and 3.7 the call spawns 3 coin pieces. After two seconds exactly 3.7 coins have
        // been added across them, and the action has run once, not once per piece.
        ui.CollectCoin(Start, ui.coinEnd, 2, 3.7, 0, () => runs++);
        Assert.Equal(3, Pieces("coinObj"));
        Driver.Wait(2);
        Assert.Equal(3.7, UserData._instance.CoinNum, 9);
        Assert.Equal(1, runs);
        // Type 1 aims at diamondEnd. Collecting 25 spawns 10 pieces. The action records 22.5,
        // which is 25 less one 2.5 share, so it runs after nine equal shares have landed and
        // before the last one adds.
        ui.CollectCoin(Start, ui.diamondEnd, 2, 25, 1, () => { runs++; seen = AppData.Instance.DiamondNum; });
        Assert.Equal(10, Pieces("diamondsObj"));
        Driver.Wait(2);
        Assert.Equal(25, AppData.Instance.DiamondNum, 9);
        Assert.Equal(22.5, seen, 9);
        Assert.Equal(2, runs);
        // An amount of 0.9 spawns no coin pieces and runs the action at once, so runs is 3 before
        // any wait. CoinNum is still 3.7 after the wait.
        ui.CollectCoin(Start, ui.coinEnd, 10, 0.9, 0, () => runs++);
        Assert.Equal(3, runs);
        Assert.Equal(0, Pieces("coinObj"));
        Driver.Wait(2);
        Assert.Equal(3.7, UserData._instance.CoinNum, 9);
        Assert.Equal(3, runs);
    }

    [Fact]
    public void Collect_KeysAddOneEachUpToThreeAndPropsShowOnTheBox()
    {
        ToMerge();
        UIMgr ui = UIMgr.Instance;
        // Keys (type 3) do not take the amount as given: 2.5 ends as 2 keys. The next call of 5
        // spawns 5 key pieces, but the total stops at 3.
        ui.CollectCoin(Start, ui.keyEnd, 1, 2.5, 3);
        Driver.Wait(2);
        Assert.Equal(2, UserData._instance._keyNum);
        ui.CollectCoin(Start, ui.keyEnd, 1, 5, 3);
        Assert.Equal(5, Pieces("keyObj"));
        Driver.Wait(2);
        Assert.Equal(3, UserData._instance._keyNum);
        // With OpenBoxDlg shown, type 4 with 2 spawns 2 prop pieces, adds 2 to R_propNum and
        // refreshes the dialog's propNum label.
        ui.ShowDlg<OpenBoxDlg>();
        ui.CollectCoin(Start, ui.propEnd, 1, 2, 4);
        Assert.Equal(2, Pieces("propObj"));
        Driver.Wait(2);
        Assert.Equal(2, AppData.Instance.R_propNum, 9);
        Assert.Equal("2", OpenBoxDlg._instance.propNum.text);
    }

    [Fact]
    public void Collect_PayDiaOnlyAnimatesUntilAnActionClearsIt()
    {
        ToMerge();
        UIMgr ui = UIMgr.Instance;
        int runs = 0;
        double seen = -1;
        // While isPayDia is set, a diamond collect without an action only animates: nothing is
        // added and the flag stays set.
        ui.isPayDia = true;
        ui.CollectCoin(Start, ui.diamondEnd, 10, 5, 1);
        Driver.Wait(2);
        Assert.Equal(0, AppData.Instance.DiamondNum);
        Assert.True(ui.isPayDia);
        // A collect with an action clears the flag. The action sees DiamondNum still 0, runs once,
        // and isPayDia is false afterwards.
        ui.CollectCoin(Start, ui.diamondEnd, 10, 10, 1, () => { runs++; seen = AppData.Instance.DiamondNum; });
        Driver.Wait(2);
        Assert.Equal(0, seen);
        Assert.Equal(1, runs);
        Assert.False(ui.isPayDia);
        // Reset so the last check measures only the third call, whatever the second one added
        // after its action ran.
        AppData.Instance.DiamondNum = 0;
        ui.CollectCoin(Start, ui.diamondEnd, 10, 5, 1);
        Driver.Wait(2);
        Assert.Equal(5, AppData.Instance.DiamondNum, 9);
    }

    /// <summary>
    /// Looked up with inactive objects included, so the property still finds the box after it hides
    /// itself.
    /// </summary>
    static GiftBox Box => MergeLayer._instance.GetComponentInChildren<GiftBox>(true);
    /// <summary>
    /// The DragOnPic items under park 0, inactive ones included; the gift box's ball lands here.
    /// </summary>
    static DragOnPic[] Balls => LayoutPark._instance.parks[0].GetComponentsInChildren<DragOnPic>(true);

    [Fact]
    public void Gift_OpensAfterFiveSecondsWithHalfTheTopLevel()
    {
        // MaxBallLv is seeded before ToMerge; with 7 the gift ball comes out at level 3, half of 7
        // rounded down.
        AppData.Instance.MaxBallLv = 7;
        ToMerge();
        GiftBox box = Box;
        // The box opens on a timer: there is no ball at 4.7 s and one ball by 5.2 s.
        Driver.Wait(4.7f);
        Assert.Empty(Balls);
        Driver.Wait(0.5f);
        DragOnPic ball = Assert.Single(Balls);
        Assert.Equal(3, ball.id);
        // For level 3 the image uses ballInfoSprites[2], and ballLv[0] records 3 for park 0.
        Assert.Same(UserData._instance.ballInfoSprites[2], ball.GetComponent<UnityEngine.UI.Image>().sprite);
        Assert.Equal(3, AppData.Instance.ballLv[0]);
        Assert.False(box.ballImage.activeSelf);
        // Opening hides the box's ball image and adds exactly one Effect4 clone. Half a second
        // later the whole box object is inactive.
        Assert.Single(box.GetComponentsInChildren<EffectItem>(true), e => e.name == "Effect4(Clone)");
        Driver.Wait(0.5f);
        Assert.False(box.gameObject.activeSelf);
        // An inactive box does not count down: five more seconds add no ball. Once it is
        // reactivated, a second ball has appeared after 5.2 s.
        Driver.Wait(5);
        Assert.Single(Balls);
        box.gameObject.SetActive(true);
        Driver.Wait(5.2f);
        Assert.Equal(2, Balls.Length);
    }

    [Fact]
    public void Gift_TapOpensItOnceAndTheTimerAddsNoSecondBall()
    {
        // Without seeding MaxBallLv, the tapped box gives a level 1 ball.
        ToMerge();
        GameObject box = Box.gameObject;
        Driver.Wait(4.7f);
        // Two taps just before the timer yield one ball. The timer passing 5 s a second later adds
        // none, and the hidden box no longer takes clicks.
        Click("GiftBox");
        Click("GiftBox");
        Assert.Equal(1, Assert.Single(Balls).id);
        Assert.Equal(1, AppData.Instance.ballLv[0]);
        Driver.Wait(1);
        Assert.Single(Balls);
        Assert.False(box.activeSelf);
        Assert.False(Driver.Click("GiftBox"));
    }

    [Fact]
    public void Pool_ChartEventsThrowNumberedBallsAndDesObjAllReturnsThem()
    {
        ToMerge();
        GoalControl goal = GoalControl._instance;
        // Init and GetNum run before LaunchBall receives two empty KoreographyEvent objects.
        goal.Init();
        goal.GetNum();
        goal.LaunchBall(new KoreographyEvent());
        goal.LaunchBall(new KoreographyEvent());
        // Each launch takes a ball from GoalPool, numbered in launch order and placed at
        // launchPoint. The run slider reads 2/3 after the two launches.
        var items = GoalPool._instance.createGoalItemList.ToList();
        Assert.Equal(new[] { 0, 1 }, items.Select(i => i._index));
        Assert.All(items, i => Assert.True(i.gameObject.activeSelf));
        Assert.All(items, i => Assert.Equal("GoalItem_Ball(Clone)", i.name));
        Assert.All(items, i => Assert.Equal(goal.launchPoint.position, i.transform.position));
        Assert.Equal(2 / 3f, GoalRunLayer._instance.T_slider.fillAmount, 5);
        // DesObjAll empties createGoalItemList and deactivates the items; the copied list still
        // holds references so they can be checked.
        GoalPool._instance.DesObjAll();
        Assert.Empty(GoalPool._instance.createGoalItemList);
        Assert.All(items, i => Assert.False(i.gameObject.activeSelf));
    }

    [Fact]
    public void Pool_ReadyItemsHiddenOtherTypesKeepTheirIndexReturnedItemsReused()
    {
        ToMerge();
        GoalPool pool = GoalPool._instance;
        // With the extra true argument, the Boom is created inactive. Its index reads 0 although 5
        // was passed, while balls below keep the index given.
        GoalItem boom = pool.CreateOne(new Vector3(1, 2, 3), GoalItemType.GoalItem_Boom, 5, true);
        Assert.False(boom.gameObject.activeSelf);
        Assert.Equal("GoalItem_Boom(Clone)", boom.name);
        Assert.Equal(GoalItemType.GoalItem_Boom, boom._itemType);
        Assert.Equal(0, boom._index);
        Assert.Equal(new Vector3(1, 2, 3), boom.transform.position);
        GoalItem ball = pool.CreateOne(Vector3.zero, GoalItemType.GoalItem_Ball, 7);
        GoalItem other = pool.CreateOne(Vector3.zero, GoalItemType.GoalItem_Ball, 8);
        Assert.NotSame(ball, other);
        // All three items are returned here. The velocity is set afterwards so that the reuse
        // below can be seen to zero it.
        pool.DesObjAll();
        ball.GetComponent<Rigidbody>().velocity = new Vector3(0, 9, 0);
        // A Ball request reuses the returned ball object: it is active again, index 9, moved to
        // Vector3.one, with velocity back to zero.
        GoalItem again = pool.CreateOne(Vector3.one, GoalItemType.GoalItem_Ball, 9);
        Assert.Same(ball, again);
        Assert.True(again.gameObject.activeSelf);
        Assert.Equal(9, again._index);
        Assert.Equal(Vector3.one, again.transform.position);
        Assert.Equal(Vector3.zero, again.GetComponent<Rigidbody>().velocity);
        // The hidden Boom is handed out again for a Boom request, while Dia has no returned item
        // and gets a fresh clone. The list then holds three: the reused ball, the Boom and the
        // Dia.
        Assert.Same(boom, pool.CreateOne(Vector3.zero, GoalItemType.GoalItem_Boom, 0));
        Assert.Equal("GoalItem_Dia(Clone)", pool.CreateOne(Vector3.zero, GoalItemType.GoalItem_Dia, 0).name);
        Assert.Equal(3, pool.createGoalItemList.Count);
    }

    static Vector3 At(int park) => LayoutPark._instance.parks[park].transform.localPosition;

    [Fact]
    public void Layout_TwelveSpotsStandInThreeCentredRowsOfFour()
    {
        ToMerge();
        // One frame is stepped before any position is read.
        Driver.Frame();
        float[] xs = { -240, -80, 80, 240 };
        // Twelve active parks fill three rows of four: x runs from -240 to 240 in steps of 160,
        // and y drops 150 per row. Park 5, for example, is row 1, column 1, at (-80, -150).
        for (int i = 0; i < 12; i++) Assert.Equal(new Vector3(xs[i % 4], -150 * (i / 4), 0), At(i));
    }

    [Fact]
    public void Layout_SevenActiveSpotsGiveRowsThreeThreeOneSkippingInactive()
    {
        ToMerge();
        Driver.Frame();
        LayoutPark layout = LayoutPark._instance;
        // Disabling parks 3 and 8 to 11 leaves seven active. RefreshLayout packs them into rows of
        // 3, 3 and 1, each row centred, so a full row sits at -160, 0, 160 and the last single
        // park sits at 0.
        foreach (int i in new[] { 3, 8, 9, 10, 11 }) layout.parks[i].gameObject.SetActive(false);
        layout.RefreshLayout();
        Assert.Equal(new[] { new Vector3(-160, 0, 0), new Vector3(0, 0, 0), new Vector3(160, 0, 0), new Vector3(-160, -150, 0),
            new Vector3(0, -150, 0), new Vector3(160, -150, 0), new Vector3(0, -300, 0) }, new[] { 0, 1, 2, 4, 5, 6, 7 }.Select(At));
        // An inactive park keeps its last position, here 240 from the twelve-park layout.
        Assert.Equal(new Vector3(240, 0, 0), At(3));
        // With no active park, a refresh leaves park 7 where the seven-park layout put it.
        foreach (Park p in layout.parks) p.gameObject.SetActive(false);
        layout.RefreshLayout();
        Assert.Equal(new Vector3(0, -300, 0), At(7));
    }
}
