// Runs played through the scene as a player does: the level cell, the countdown, then what the
// mode's objects touch (Host.Touch), to the result screen.
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : SceneTest
{
    static AppData App => AppData.Instance;
    static GoalRunLayer Run => GoalRunLayer._instance;
    static ResultLayer Res => Assert.IsType<ResultLayer>(Driver.ShownLayer());
    static G_EndlessPlayer Player => G_EndlessPlayer.Instance;
    static JumpBallInfo Ball => JumpBallInfo._instance;

    /// <summary>
    /// Fails with both names when Driver.Touch reports that the contact could not be made.
    /// </summary>
    static void Touch(string a, string b) => Assert.True(Driver.Touch(a, b), a + " cannot touch " + b);

    /// <summary>Waits for the next thrown ball of that kind, then it touches what.</summary>
    static void Land(string ball, string what)
    {
        // Tries the touch and steps one frame after each failure. The try with i at 60 fails the
        // test, so at most 60 frames pass waiting for a thrown ball.
        for (int i = 0; !Driver.Touch(ball, what); i++)
        {
            Assert.True(i < 60, "no " + ball);
            Driver.Frame();
        }
    }

    /// <summary>The mode menu, the mode unlocked through its ad button, then the mode's button.</summary>
    static void Mode(string adBtn, string modeBtn)
    {
        ToMerge();
        Click("CheckBtn");
        Unlock(adBtn);
        Click(modeBtn);
    }

    /// <summary>The level grid of a mode: the cell of that index starts its level, then the countdown.</summary>
    static void Play(int cell)
    {
        Click("PointInfo(Clone)", cell);
        // The goal teach panel shows on some entries and not others, so it is closed only when
        // visible.
        if (Run.GoalTeachUI.activeSelf) Click("CloseTeachBtn");
        Click("Pinger");
        Driver.Wait(0.6f);
    }

    [Fact]
    public void Play_CheckpointLevelPassedAtTheFinishOpensTheNext()
    {
        // Level 3 with MaxPoint 3: 23 box touches and then the finish pass it. This stops play,
        // raises both CurrentPoint and MaxPoint to 4 and sets isUnlock for the grid clip.
        App.MaxPoint = 3;
        ToMerge();
        Click("CheckBtn");
        Click("CheckPointBtn");
        Click("PointInfo(Clone)", 3);
        for (int i = 0; i < 23; i++) Touch("PlayerControl", "Box");
        Touch("PlayerControl", "Finish");
        Assert.True(PlayerControl._instance.isPass && PlayerControl._instance.isUnlock && !GameInfo.Instance.isPlaying);
        Assert.Equal((4, 4), (App.CurrentPoint, App.MaxPoint));
        // The result names the level played, 3. The two stars earned here appear after three
        // seconds and are saved for cell 3.
        Assert.Equal("第3关", Res.normalPoint.text);
        Driver.Wait(3);
        Assert.Equal(2, Res.starAnima.Count(s => s.gameObject.activeSelf));
        Assert.Equal(2, App.pointStarList[3]);
        // A second finish touch after the result does not advance CurrentPoint again.
        Touch("PlayerControl", "Finish");
        Assert.Equal(4, App.CurrentPoint);
        // GetBtn pays 2 diamonds once its pieces have landed.
        Click("GetBtn");
        Driver.Wait(2);
        Assert.Equal(2, App.DiamondNum, 6);

        Click("CheckBtn");
        Click("CheckPointBtn");
        // Back on the grid, cell 4 plays its unlock clip and the flag is consumed. In the next run
        // an obstacle fails the level and leaves both numbers at 4.
        Assert.True(PointLayer._instance.points[4].jiesuoAnima.isPlaying && !PlayerControl._instance.isUnlock);
        Driver.Wait(0.6f);
        Click("PointInfo(Clone)");
        Assert.Equal(4, App.CurrentPoint);
        Touch("PlayerControl", "Obs");
        Assert.True(Res.Failed.activeSelf && !PlayerControl._instance.isPass);
        Assert.Equal((4, 4), (App.CurrentPoint, App.MaxPoint));
    }

    [Fact]
    public void Play_GoalLevelFailsAtItsLastMissMarker()
    {
        // Goal level 1 has three miss markers in _lose3List.
        App.GoalMaxID = 1;
        Mode("AdBtn2", "GoalGameBtn");
        Play(1);
        Assert.Equal(1, App.GoalCurrentID);
        // The first miss lights the first marker and sets LoseNum to 1, and a basket shows praise.
        // The second miss keeps the run going and the third fails it. The result labels count from
        // one, so level 1 reads as 2; the ids stay 1 and the score is the one basket.
        Land("GoalItem_Ball(Clone)", "Ground");
        Assert.True(Run._lose3List[0].activeSelf && !Run._lose3List[1].activeSelf && !Run.praiseAnima.activeSelf);
        Assert.Equal(1, GoalControl._instance.LoseNum);
        Land("GoalItem_Ball(Clone)", "Basket");
        Assert.True(Run.praiseAnima.activeSelf);
        Land("GoalItem_Ball(Clone)", "Ground");
        Assert.IsType<GoalRunLayer>(Driver.ShownLayer());
        Land("GoalItem_Ball(Clone)", "Ground");
        Assert.True(Res.Failed.activeSelf);
        Assert.Equal("第2关", Res.normalPoint.text);
        Assert.False(GoalControl._instance.isPass || GoalControl._instance.isGame || GoalControl._instance.musicPlayer.IsPlaying);
        Assert.Equal((1, 1, 1), (App.GoalCurrentID, App.GoalMaxID, GoalControl._instance._score));
        Assert.False(GameInfo.Instance.isPlaying);
    }

    [Fact]
    public void Play_GoalMissesAllowedPerLevelAndPassAfterTheLastBall()
    {
        Mode("AdBtn2", "GoalGameBtn");
        // Level 0 throws three balls and has the five-marker list. Missing all three still passes
        // once the last ball is down: isToNext and isUnlock are set, both ids become 1, and no
        // stars are given.
        Play(0);
        Assert.Equal(3, GoalControl._instance.allNum);
        Land("GoalItem_Ball(Clone)", "Ground");
        Land("GoalItem_Ball(Clone)", "Ground");
        Land("GoalItem_Ball(Clone)", "Ground");
        Assert.Equal(3, Run._lose5List.Count(l => l.activeSelf));
        Assert.True(GoalControl._instance.isPass && GoalControl._instance.isToNext && GoalControl._instance.isUnlock);
        Assert.Equal((1, 1), (App.GoalCurrentID, App.GoalMaxID));
        Assert.True(Res.Success.activeSelf);
        Driver.Wait(3);
        Assert.Equal(0, Res.starAnima.Count(s => s.gameObject.activeSelf));
        Assert.DoesNotContain(GoalPool._instance.createGoalItemList, b => b.gameObject.activeSelf);
    }

    [Fact]
    public void Play_LevelsAdvanceUnlockOnlyPastTheHighestAndStayOnTheLast()
    {
        (App.GoalMaxID, App.jumpMaxID) = (2, 11);
        // GoalMaxID 2 is already past level 0, so passing it moves to level 1 without isUnlock.
        // Three baskets give three stars.
        Mode("AdBtn2", "GoalGameBtn");
        Play(0);
        for (int i = 0; i < 3; i++) Land("GoalItem_Ball(Clone)", "Basket");
        Assert.True(GoalControl._instance.isToNext && !GoalControl._instance.isUnlock);
        Assert.Equal((1, 2), (App.GoalCurrentID, App.GoalMaxID));
        Driver.Wait(3);
        Assert.Equal(3, App.goalStarList[0]);
        Click("ReturnMainBtn");
        Click("CheckBtn");
        Click("GoalGameBtn");
        // Level 2 is the last goal level: five baskets pass it, but isToNext stays false and both
        // ids stay 2. Level 1 keeps 0 stars because it was not played.
        Play(2);
        for (int i = 0; i < 5; i++) Land("GoalItem_Ball(Clone)", "Basket");
        Assert.True(GoalControl._instance.isPass && !GoalControl._instance.isToNext && !GoalControl._instance.isUnlock);
        Assert.Equal((2, 2), (App.GoalCurrentID, App.GoalMaxID));
        Assert.Equal("第3关", Res.normalPoint.text);
        Driver.Wait(3);
        Assert.Equal((0, 3), (App.goalStarList[1], App.goalStarList[2]));

        Click("ReturnMainBtn");
        Click("CheckBtn");
        Unlock("AdBtn3");
        Click("JumpGameBtn");
        // Jump level 11 is the last jump level: 21 board touches pass it with no next level and no
        // unlock.
        Play(11);
        for (int i = 0; i < 21; i++) Touch("JumpBallInfo", "Board");
        Assert.True(Ball.isPass && !Ball.isToNext && !GameInfo.Instance.isUnlock_Jump);
        Assert.Equal((11, 11), (App.jumpCheckpointId, App.jumpMaxID));
        Assert.Equal("第12关", Res.normalPoint.text);
    }

    [Fact]
    public void Play_EndlessTeachesTheSkillOnAFirstRunThenEndsAtAnObstacle()
    {
        // On a first endless run, the first obstacle does not kill. It pauses the run, with the
        // score frozen for a second, and opens the skill teach.
        Mode("AdBtn1", "EndlessGameBtn");
        Click("Pinger");
        Driver.Wait(1);
        Touch("G_EndlessPlayer", "Coin");
        Touch("G_EndlessPlayer", "Coin");
        Assert.Equal("2", Run.coinNum.text);
        Touch("G_EndlessPlayer", "Obs");
        Assert.True(Run.R_teachUI.activeSelf && Run.R_teachAnima.IsPlaying("R_teachAnima") && Run.r_Btn.activeSelf);
        int stopped = Player.score;
        Driver.Wait(1);
        Assert.Equal(stopped, Player.score);
        Assert.False(Player.death);

        // R_Btn ends the teach and starts the skill under its mask. Obstacles are harmless until
        // the skill is off after 3.1 s, and then an obstacle kills.
        Click("R_Btn");
        Assert.True(App.isPassEndlessTeach && Player._isR && Run.Mengban.gameObject.activeSelf && !Run.R_teachUI.activeSelf);
        Touch("G_EndlessPlayer", "Obs");
        Assert.False(Player.death);
        Driver.Wait(3.1f);
        Assert.False(Player._isR || Run.Mengban.gameObject.activeSelf);
        Touch("G_EndlessPlayer", "Obs");
        Assert.True(Player.death && !Player.SwitchMove);
        // The result shows the 2 coins and the record text, and endlessMax takes the score.
        // DoubleGetBtn then pays 4 coins.
        Assert.Equal("金币+2", Res.endlessCoinNum.text);
        Assert.Equal("新记录", Res.text2.text);
        Assert.Equal(Player.score, App.endlessMax);
        Driver.Wait(1);
        Click("DoubleGetBtn");
        Driver.Wait(2);
        Assert.Equal(4, UserData._instance.CoinNum, 6);
    }

    [Fact]
    public void Play_AHeartRevivesADeathOrAFailedGoalAndNoneEndsTheRun()
    {
        // With one heart and the teach already passed, the first death spends the heart and shows
        // readyAnima, and 1.1 s later the score is rising again. The next death, with no heart
        // left, opens the endless result.
        App._xinNum = 1;
        App.isPassEndlessTeach = true;
        Mode("AdBtn1", "EndlessGameBtn");
        Click("Pinger");
        Driver.Wait(1);
        Touch("G_EndlessPlayer", "Obs");
        Assert.True(Player.death && Run.readyAnima.gameObject.activeSelf);
        Assert.Equal(0, App._xinNum);
        Assert.Equal("0", Run.xinNum.text);
        Driver.Wait(0.6f);
        int revived = Player.score;
        Driver.Wait(0.5f);
        Assert.True(!Player.death && Player.score > revived);
        Assert.IsType<GoalRunLayer>(Driver.ShownLayer());
        Touch("G_EndlessPlayer", "Obs");
        Assert.True(Res.endlessUi.activeSelf);

        // Two hearts for the goal runs that follow.
        App._xinNum = 2;
        App.GoalMaxID = 1;
        Click("ReturnMainBtn");
        Click("CheckBtn");
        Unlock("AdBtn2");
        Click("GoalGameBtn");
        Play(1);
        // the chart's last ball at the last marker fails the level, with no heart spent
        Land("GoalItem_Ball(Clone)", "Basket");
        for (int i = 0; i < 3; i++) Land("GoalItem_Ball(Clone)", "Ground");
        Assert.True(Res.Failed.activeSelf);
        Assert.Equal(2, App._xinNum);
        Click("ReturnMainBtn");
        Click("CheckBtn");
        Click("GoalGameBtn");
        Play(1);
        // Without a basket first, the third miss spends a heart: game and music stop, then resume
        // 0.6 s later with LoseNum and the markers cleared. One basket then passes the level.
        for (int i = 0; i < 3; i++) Land("GoalItem_Ball(Clone)", "Ground");
        Assert.False(GoalControl._instance.isGame || GoalControl._instance.musicPlayer.IsPlaying);
        Assert.Equal(1, App._xinNum);
        Driver.Wait(0.6f);
        Assert.True(GoalControl._instance.isGame && GoalControl._instance.musicPlayer.IsPlaying);
        Assert.Equal(0, GoalControl._instance.LoseNum);
        Assert.DoesNotContain(Run._lose3List, l => l.activeSelf);
        Land("GoalItem_Ball(Clone)", "Basket");
        Assert.True(GoalControl._instance.isPass);

        Click("ReturnMainBtn");
        Click("CheckBtn");
        Unlock("AdBtn3");
        Click("JumpGameBtn");
        Play(0);
        // In jump, touching the ground kills the ball, and board touches while dead do not count.
        // The last heart revives it after 0.6 s. The next ground touch, with no heart left, fails
        // level 0, labelled 1.
        Touch("JumpBallInfo", "Ground");
        Assert.True(Ball.die && !Ball.jumpIng);
        Touch("JumpBallInfo", "Board");
        Assert.Equal(0, Ball._Allnum);
        Driver.Wait(0.6f);
        Assert.True(Ball.jumpIng && !Ball.die);
        Touch("JumpBallInfo", "Ground");
        Assert.True(Res.Failed.activeSelf && !Ball.isPass);
        Assert.Equal("第1关", Res.normalPoint.text);
    }

    [Fact]
    public void Play_JumpLevelPassedAfterItsJumpsAndTheNextStartsFromNone()
    {
        Mode("AdBtn3", "JumpGameBtn");
        Play(0);
        // Jump level 0 needs 10 board jumps: after 3 the label reads 3 and the slider 0.3.
        for (int i = 0; i < 3; i++) Touch("JumpBallInfo", "Board");
        Assert.Equal("3", Run.jumpInfo2.jumpNumT.text);
        Assert.Equal(0.3f, Run.jump_Slider.fillAmount, 4);
        for (int i = 0; i < 7; i++) Touch("JumpBallInfo", "Board");
        // The tenth jump passes the level, sets isToNext and isUnlock_Jump, and stops jumping. The
        // level earns 3 stars, and GetBtn pays 2 diamonds.
        Assert.True(Ball.isPass && Ball.isToNext && GameInfo.Instance.isUnlock_Jump && !Ball.jumpIng);
        Assert.Equal((1, 1), (App.jumpCheckpointId, App.jumpMaxID));
        Driver.Wait(3);
        Assert.Equal(3, App.jumpStarList[0]);
        Click("GetBtn");
        Driver.Wait(2);
        Assert.Equal(2, App.DiamondNum, 6);

        Click("CheckBtn");
        Click("JumpGameBtn");
        // The wait lets cell 1's unlock clip finish so the cell takes the click. Level 1 then
        // starts with both jump counters at 0 and its label reads 2.
        Driver.Wait(0.6f);
        Play(1);
        Assert.Equal((0, 0), (Ball._Allnum, UserData._instance.jumpNum));
        Assert.Equal("2", Run.jumpPoint.text);
    }

    [Fact]
    public void Play_ShootTapThrowsABallTheBasketPraisesTheGroundEndsTheRun()
    {
        ToMerge();
        Click("CheckBtn");
        Click("StartShootBtn");
        // Mouse0 throws a shoot ball. A basket shows praise with one praises entry lit, and a
        // ground landing ends the run with the success result. After that, a further key press
        // throws nothing that reaches the ground. Only GetBtn is offered, paying 2 diamonds.
        Driver.Key("Mouse0");
        Land("GoalItem_BSK(Clone)", "Basket");
        Assert.True(Run.shootPraise.activeSelf && Run.praises.Count(p => p.activeSelf) == 1);
        Driver.Key("Mouse0");
        Land("GoalItem_BSK(Clone)", "Ground");
        Assert.True(Res.Success.activeSelf);
        Driver.Key("Mouse0");
        Assert.False(Driver.Touch("GoalItem_BSK(Clone)", "Ground"));
        Click("GetBtn");
        Assert.False(Driver.Click("DoubleGetBtn"));
        Driver.Wait(2);
        Assert.Equal(2, App.DiamondNum, 6);
    }
}
