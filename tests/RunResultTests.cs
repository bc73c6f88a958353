/*
 * Drives the run screen (GoalRunLayer) and the result screen (ResultLayer) through clicks, waits
 * and direct field writes, then checks HUD widgets, the counters kept in AppData and UserData, and
 * the event strings collected by SDKTool. Enter goes from the merge screen to the checkpoint
 * screen, unlocks a mode through its ad button and starts that mode. Pass prepares a passed
 * checkpoint run that Result then shows. The static properties look up the singletons again at
 * each use, because every test builds a fresh scene and the earlier objects are gone.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunResultTests : SceneTest
{
    static AppData App => AppData.Instance;
    static GoalRunLayer Run => GoalRunLayer._instance;
    /// <summary>
    /// Casts whatever layer is shown, so it is only valid after Result (or another step) has put a
    /// ResultLayer on screen.
    /// </summary>
    static ResultLayer Res => (ResultLayer)Driver.ShownLayer();
    static G_EndlessPlayer Player => G_EndlessPlayer.Instance;
    /// <summary>
    /// ToMerge must come first: the checkpoint button exists only once the splash has handed over
    /// to the merge screen.
    /// </summary>
    static void Enter(string modeBtn, string adBtn) { ToMerge(); Click("CheckBtn"); Unlock(adBtn); Click(modeBtn); }
    /// <summary>
    /// isPass is set to true on every call, so tests that need a failed run set it back to false
    /// after calling Pass.
    /// </summary>
    static void Pass(int point, int boxes = 0) { GameInfo.Instance._gameMode = GameMode.Checkpoint; App.CurrentPoint = point; PlayerControl._instance.isPass = true; PlayerControl._instance.AllBox = boxes; }
    /// <summary>
    /// The default three-second wait lets the star, key and chest animations finish; tests that
    /// only read labels wait 0.1 s.
    /// </summary>
    static void Result(float wait = 3) { UIMgr.Instance.ShowLayer<ResultLayer>(); Driver.Wait(wait); }

    [Fact]
    public void RunHud_EndlessRunStartsAfterCountdownPausesAndReturns()
    {
        Enter("EndlessGameBtn", "AdBtn1");
        Assert.True(Run.endlessGameUI.activeSelf && !Run.goalGameUI.activeSelf && !Run.jumpInfo2.jumpInfoObj.activeSelf);
        Assert.Equal("0M", Run.endlessScore.text);
        Assert.Equal("0M", Run.endlessMaxShow.text);
        Assert.False(Run.sliderValue.gameObject.activeSelf);
        Assert.False(Run.jumpPoint.gameObject.activeInHierarchy || Run.jump_Slider.gameObject.activeInHierarchy || Run.Mengban.gameObject.activeSelf);
        Assert.True(Run.Pinger.activeSelf);
        // Pause before the countdown has started does nothing: the pause panel stays hidden.
        Click("PauseBtn");
        Assert.False(Run.PauseUI.activeSelf);

        Click("Pinger");
        // Once the ready animation is running, Pinger can no longer be clicked, so the countdown
        // cannot be started twice.
        Assert.False(Driver.Click("Pinger"));
        Assert.True(Run.readyAnima.gameObject.activeSelf);
        Assert.False(GameInfo.Instance.isPlaying);
        // Play begins only when the 0.6 s ready animation ends. Until then isPlaying stays false.
        Driver.Wait(0.6f);
        Assert.True(GameInfo.Instance.isPlaying);
        Assert.False(Run.readyAnima.gameObject.activeSelf || Run.r_Btn.activeSelf);
        Driver.Wait(1);
        int score = Player.score;
        // One second of running must give 15 to 25 metres, and the HUD shows that score with an
        // "M" suffix.
        Assert.InRange(score, 15, 25);
        Assert.Equal(score + "M", Run.endlessScore.text);

        Click("PauseBtn");
        // Pause works by setting timeScale to 0. The player's score then stays fixed through the
        // next second of waiting.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Run.PauseUI.activeSelf);
        Assert.False(Driver.Touch("G_EndlessPlayer", "Obs"));
        Driver.Wait(1);
        Assert.Equal(score, Player.score);
        Click("GoOnBtn");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Run.PauseUI.activeSelf);
        Click("PauseBtn");
        // Returning from the pause panel sets timeScale back to 1 and ends play, so the player no
        // longer moves on the merge screen.
        Click("ReturnBtn");
        Assert.IsType<MergeLayer>(Driver.ShownLayer());
        Assert.Equal(1, Time.timeScale);
        Assert.False(GameInfo.Instance.isPlaying);
        Vector3 left = Player.transform.position;
        Driver.Wait(1);
        Assert.Equal(left, Player.transform.position);
    }

    [Fact]
    public void RunHud_EndlessRecordWrittenOnceWhenReached()
    {
        // A saved record of 30 is shown as "30M" and turns on the progress slider toward it.
        App.endlessMax = 30;
        Enter("EndlessGameBtn", "AdBtn1");
        Assert.Equal("30M", Run.endlessMaxShow.text);
        Assert.True(Run.sliderValue.gameObject.activeSelf);
        Click("Pinger");
        Driver.Wait(1.5f);
        // While the score is still below the record, the slider stands between half and just under
        // full.
        Assert.InRange(Run.sliderValue.value, 0.5f, 0.99f);
        Assert.False(UserData._instance.endlessNewRecord);
        Assert.Equal(30, App.endlessMax);
        Driver.Wait(1);
        // One more second carries the score past 30. The new-record flag is set, endlessMax takes
        // the score at that moment (30 or 31) and the slider is hidden.
        Assert.True(UserData._instance.endlessNewRecord);
        int record = App.endlessMax;
        Assert.InRange(record, 30, 31);
        Assert.False(Run.sliderValue.gameObject.activeSelf);
        Driver.Wait(1);
        // The record is written only once: the score keeps rising past record + 15 while
        // endlessMax keeps its first value.
        Assert.True(Player.score > record + 15);
        Assert.Equal(record, App.endlessMax);
    }

    [Fact]
    public void RunHud_GoalAndJumpHudPerLevel()
    {
        Enter("GoalGameBtn", "AdBtn2");
        // Showing the result layer and pressing Again starts the goal run at level 0, which uses
        // the five-miss HUD.
        UIMgr.Instance.ShowLayer<ResultLayer>();
        Click("AgainBtn");
        Assert.True(Run.Lose5.activeSelf && !Run.Lose3.activeSelf && Run.goalGameUI.activeSelf);
        // _loseList is the same list object as _lose5List here, not a copy.
        Assert.Same(Run._lose5List, Run._loseList);
        // The first goal level opens the teaching panel in place of Pinger, and closing it brings
        // Pinger back.
        Assert.True(Run.GoalTeachUI.activeSelf && !Run.Pinger.activeSelf);
        Click("CloseTeachBtn");
        Assert.True(Run.Pinger.activeSelf && !Run.GoalTeachUI.activeSelf);
        Click("Pinger");
        Assert.False(GoalControl._instance.isGame);
        Driver.Wait(0.6f);
        Assert.True(GoalControl._instance.isGame && GoalControl._instance.isForwardS);
        Assert.True(GoalControl._instance.musicPlayer.IsPlaying);
        // After 80/30 s (about 2.67 s) the forward phase is over and the progress fill is full.
        Driver.Wait(80 / 30f);
        Assert.False(GoalControl._instance.isForwardS);
        Assert.Equal(1f, Run.T_slider.fillAmount);

        // GoalCurrentID 1 switches the HUD to the three-miss list and skips the teaching panel.
        App.GoalCurrentID = 1;
        UIMgr.Instance.ShowLayer<GoalRunLayer>();
        Assert.True(Run.Lose3.activeSelf && !Run.Lose5.activeSelf && Run.Pinger.activeSelf && !Run.GoalTeachUI.activeSelf);
        Assert.Same(Run._lose3List, Run._loseList);

        GameInfo.Instance.isPlaying = false;
        App.jumpCheckpointId = 2;
        UIMgr.Instance.ShowLayer<CheckLayer>();
        Unlock("AdBtn3");
        Click("JumpGameBtn");
        UIMgr.Instance.ShowLayer<GoalRunLayer>();
        Assert.True(Run.jumpInfo2.jumpInfoObj.activeSelf && !Run.goalGameUI.activeSelf);
        // jumpCheckpointId 2 is displayed as "3", against a total of "/12".
        Assert.Equal("3", Run.jumpPoint.text);
        Assert.Equal("/12", Run.jumpInfo2.jumpAllNumT.text);
        Assert.Equal("0", Run.jumpInfo2.jumpNumT.text);
        Click("Pinger");
        Assert.False(GameInfo.Instance.isPlaying || JumpBallInfo._instance.jumpIng);
        Driver.Wait(0.6f);
        Assert.True(GameInfo.Instance.isPlaying && JumpBallInfo._instance.jumpIng);
        // jumpNumT shows UserData.jumpNum rather than jumpInfo2.jumpNum, and the slider fill is
        // 3/12 = 0.25.
        UserData._instance.jumpNum = 3;
        Run.jumpInfo2.jumpNum = 5;
        Driver.Frame();
        Assert.Equal("3", Run.jumpInfo2.jumpNumT.text);
        Assert.Equal(0.25f, Run.jump_Slider.fillAmount);
    }

    [Fact]
    public void RunHud_ReadyAnimRevivesEachMode()
    {
        Enter("EndlessGameBtn", "AdBtn1");
        Player.death = true;
        Player.SwitchMove = false;
        // PlayReadyAnim revives in whichever mode GameInfo holds. After a single frame the player
        // is still dead; revival comes when the animation ends.
        Run.PlayReadyAnim();
        Driver.Frame();
        Assert.True(Player.death);
        Driver.Wait(0.6f);
        Assert.True(!Player.death && Player.SwitchMove && !Run.readyAnima.gameObject.activeSelf);

        // Only the mode field changes here, and the same run layer serves the jump and goal
        // revivals that follow.
        GameInfo.Instance._gameMode = GameMode.JumpGame;
        JumpBallInfo._instance.die = true;
        Run.PlayReadyAnim();
        Driver.Wait(0.6f);
        Assert.True(!JumpBallInfo._instance.die && JumpBallInfo._instance.jumpIng);

        GameInfo.Instance._gameMode = GameMode.Goal;
        GoalControl._instance.LoseNum = 2;
        GoalControl._instance.perfectNum = 4;
        GoalControl._instance.isPerfect = true;
        Run.PlayReadyAnim();
        Driver.Wait(0.6f);
        Assert.True(GoalControl._instance.isGame && !GoalControl._instance.isPerfect);
        // In goal mode the revival clears the perfect flag and resets both LoseNum and perfectNum
        // to 0.
        Assert.Equal(0, GoalControl._instance.LoseNum + GoalControl._instance.perfectNum);
    }

    [Fact]
    public void RunHud_SkillPaysWithAnAdOrSpendsACharge()
    {
        // With the endless teaching marked done, the skill button R_Btn is on screen once the
        // countdown ends.
        App.isPassEndlessTeach = true;
        Enter("EndlessGameBtn", "AdBtn1");
        Click("Pinger");
        Driver.Wait(0.6f);
        Assert.True(Run.r_Btn.activeSelf);
        // With no charges, the click pays through an ad, so the charge count stays at 0 while the
        // skill still starts.
        Click("R_Btn");
        Assert.Equal(0, App.R_propNum);
        Assert.Equal("0", Run.R_propNum.text);
        Assert.True(Player._isR && Player.R_Effect.activeSelf && Run.Mengban.gameObject.activeSelf);
        // The skill raises playerSpeed to 50 without touching timeScale. About three seconds later
        // the speed is back to 20 and the effect is off.
        Assert.Equal(50, Player.playerSpeed);
        Assert.Equal(1, Time.timeScale);
        Driver.Wait(3.1f);
        Assert.False(Player._isR || Player.R_Effect.activeSelf);
        Assert.Equal(20, Player.playerSpeed);

        App.R_propNum = 2;
        // With two charges and ads set to fail, the skill still starts and spends one charge.
        Driver.Ads(false);
        Click("R_Btn");
        Assert.Equal(1, App.R_propNum);
        Assert.True(Player._isR);
        // Over the two uses, two events whose text starts with "187 " and two starting with "247 "
        // are sent.
        Assert.Equal(2, SDKTool._instan.sent.Count(s => s.StartsWith("187 ")));
        Assert.Equal(2, SDKTool._instan.sent.Count(s => s.StartsWith("247 ")));
    }

    [Fact]
    public void Result_CheckpointPassShowsStarsAndPaysDiamonds()
    {
        ToMerge();
        App.MaxBallLv = 2;
        // Point 4 is labelled "第3关", one below the point, and 23 boxes earn two stars.
        Pass(4, 23);
        Result(0.1f);
        Assert.Equal("第3关", Res.normalPoint.text);
        Assert.Equal("钻石+2", Res.diaNumT.text);
        Assert.True(Res.Normal_Success.activeInHierarchy && !Res.Coin_Success.activeInHierarchy && !Res.Failed.activeSelf);
        // A red-packet dialog opens over the result screen, and GetBtn cannot be clicked at this
        // point.
        Assert.IsType<ShowHongbaoDlg>(Driver.OpenDialogs().Single());
        Assert.False(Driver.Click("GetBtn"));
        Driver.Wait(3);
        Assert.Equal(new[] { true, true, false }, Res.starAnima.Select(s => s.gameObject.activeSelf));
        // Stars are stored at pointStarList[point - 1]. The new-star slider fills in ninths: 2
        // stars give 2/9.
        Assert.Equal(2, App.pointStarList[3]);
        Assert.Equal(2, UserData._instance._newStarNum);
        Assert.Equal(2 / 9f, Res.newStarSlider.fillAmount, 4);
        Assert.True(Res.BoxAnima.gameObject.activeSelf);
        // The collected events must match this exact list and order.
        Assert.Equal(new[] { "323 通关成功红包弹出次数", "finish 3", "72 1到9关（非金币关）通关成功结算展示", "92 第3关2星通关" }, SDKTool._instan.sent);
        Click("GetBtn");
        Driver.Wait(2);
        // GetBtn pays the 2 diamonds, returns to the merge screen and clears isPass.
        Assert.Equal(2, App.DiamondNum, 6);
        Assert.IsType<MergeLayer>(Driver.ShownLayer());
        Assert.False(PlayerControl._instance.isPass);
    }

    [Fact]
    public void Result_StarThresholdsAndOnlyNewStarsCount()
    {
        ToMerge();
        // The earlier best of 1 star means this 3-star result (33 boxes) adds only 2 to the
        // new-star count.
        App.pointStarList[3] = 1;
        Pass(4, 33);
        Result();
        Assert.Equal(3, Res.starAnima.Count(s => s.gameObject.activeSelf));
        Assert.Equal(3, App.pointStarList[3]);
        Assert.Equal(2, UserData._instance._newStarNum);
        // A worse result (13 boxes, 1 star) keeps the stored 3 and adds no new stars.
        Pass(4, 13);
        Result();
        Assert.Equal(1, Res.starAnima.Count(s => s.gameObject.activeSelf));
        Assert.Equal(3, App.pointStarList[3]);
        Assert.Equal(2, UserData._instance._newStarNum);
        // Eleven boxes on point 3 earn 0 stars. The result is still stored and logged, and the get
        // buttons stay usable.
        Pass(3, 11);
        Result();
        Assert.Equal(0, Res.starAnima.Count(s => s.gameObject.activeSelf));
        Assert.Equal(0, App.pointStarList[2]);
        Assert.Contains("87 第2关0星通关", SDKTool._instan.sent);
        Assert.True(Res.GetBtn.enabled && Res.BtnList.activeSelf);
    }

    [Fact]
    public void Result_KeysAtThreeAndSixChestAtNine()
    {
        ToMerge();
        UserData._instance._newStarNum = 5;
        // 5 new stars plus 1 from 12 boxes make 6, which gives the second key.
        Pass(3, 12);
        Result();
        Assert.Equal(6, UserData._instance._newStarNum);
        Assert.Equal(2, UserData._instance._keyNum);
        Assert.True(Res.keyList[1].activeSelf);
        // 6 plus 3 stars reaches 9. The counter goes back to 0, a third key is added, the box UI
        // is flagged and the slider is full.
        Pass(4, 33);
        Result();
        Assert.Equal(0, UserData._instance._newStarNum);
        Assert.Equal(3, UserData._instance._keyNum);
        Assert.True(UserData._instance.isOpenBoxUI && Res.BoxAnima.gameObject.activeSelf && !Res.boxShow.activeSelf);
        Assert.Equal(1f, Res.newStarSlider.fillAmount, 4);
        // AllStarNum is 4: 1 star on point 3 plus 3 on point 4.
        Assert.Equal(4, App.AllStarNum);
    }

    [Fact]
    public void Result_CoinLevelsAndDiamondLevels()
    {
        ToMerge();
        UserData._instance.getSpeed = 10;
        // Point 6 is a coin level. With getSpeed 10 its reward, read after the three-character
        // prefix, must be 180 to 220.
        Pass(6);
        Result(0.1f);
        Assert.True(Res.Coin_Success.activeInHierarchy && !Res.Normal_Success.activeInHierarchy);
        Assert.Equal("第5关", Res.currentPoint.text);
        Assert.InRange(int.Parse(Res.coinNumT.text.Substring(3)), 180, 220);
        Assert.True(Res.GetBtn.enabled && Res.BtnList.activeSelf);
        Assert.Contains("76 金币关通关结算界面展示", SDKTool._instan.sent);
        // Point 0 is shown as a coin result with the teaching label, and point 1 as a normal
        // result with the experience text.
        Pass(0);
        Result(0.1f);
        Assert.True(Res.Coin_Success.activeInHierarchy);
        Assert.Equal("教学关", Res.currentPoint.text);
        Pass(1);
        Result(0.1f);
        Assert.Equal("体验关", Res.normalPoint.text);
        Assert.True(Res.ExpResultT.gameObject.activeSelf && Res.Normal_Success.activeInHierarchy);
        Assert.Equal("钻石+2", Res.diaNumT.text);
        // Point 10 pays 2 diamonds and point 11 is a coin level, while point 12 pays 4.
        Pass(10);
        Result(0.1f);
        Assert.Equal("钻石+2", Res.diaNumT.text);
        Pass(11);
        Result(0.1f);
        Assert.True(Res.Coin_Success.activeInHierarchy);
        Pass(12);
        Result(0.1f);
        Assert.Equal("钻石+4", Res.diaNumT.text);
        Assert.Contains("74 11到29关（非金币关）通关成功结算展示", SDKTool._instan.sent);
        Pass(50);
        // Point 50 with isThreePoint set also shows the coin result.
        PlayerControl._instance.isThreePoint = true;
        Result(0.1f);
        Assert.True(Res.Coin_Success.activeInHierarchy);
        Assert.Equal("第50关", Res.currentPoint.text);

        GameInfo.Instance._gameMode = GameMode.Goal;
        GoalControl._instance.isPass = true;
        // In goal mode, GoalCurrentID 2 is labelled "第3关" and pays 2 diamonds.
        App.GoalCurrentID = 2;
        Result(0.1f);
        Assert.Equal("钻石+2", Res.diaNumT.text);
        Assert.Equal("第3关", Res.normalPoint.text);
    }

    [Fact]
    public void Result_FailLabelsAndRedPacketOnSecondFail()
    {
        ToMerge();
        Pass(7);
        // A failed checkpoint labels the point itself, so 7 shows "第7关", unlike a pass, where
        // point 4 shows "第3关".
        PlayerControl._instance.isPass = false;
        Result(1);
        Assert.True(Res.Failed.activeSelf && !Res.Success.activeSelf);
        Assert.Equal("第7关", Res.currentPoint.text);
        Assert.Empty(Driver.OpenDialogs());
        Assert.False(Driver.Click("GetBtn"));
        // The first failure only raises failNum to 1. The second opens the red packet, sets
        // isFailHongbao and resets failNum to 0.
        Assert.Equal(1, App.failNum);
        Result(1);
        Assert.IsType<ShowHongbaoDlg>(Driver.OpenDialogs().Single());
        Assert.True(App.isFailHongbao);
        Assert.Equal(0, App.failNum);
        Assert.Equal(new[] { "fail 7", "325 通关失败连续两次红包弹出次数", "fail 7" }, SDKTool._instan.sent);

        UIMgr.Instance.HideDlg<ShowHongbaoDlg>();
        // With hbCheck set to "1", two goal failures open no dialog and failNum climbs to 2.
        App.hbCheck = "1";
        GameInfo.Instance._gameMode = GameMode.Goal;
        App.GoalCurrentID = 1;
        Result(1);
        Result(1);
        Assert.Equal("第2关", Res.normalPoint.text);
        Assert.Empty(Driver.OpenDialogs());
        Assert.Equal(2, App.failNum);
        GameInfo.Instance._gameMode = GameMode.JumpGame;
        // Jump labels depend on pass state: id 4 failed shows level 5, id 4 passed shows level 4,
        // and id 11 passed shows level 12.
        App.jumpCheckpointId = 4;
        Result(1);
        Assert.Equal("第5关", Res.normalPoint.text);
        JumpBallInfo._instance.isPass = true;
        Result(0.1f);
        Assert.Equal("第4关", Res.normalPoint.text);
        App.jumpCheckpointId = 11;
        Result(0.1f);
        Assert.Equal("第12关", Res.normalPoint.text);
        Click("ReturnMainBtn");
        Assert.IsType<MergeLayer>(Driver.ShownLayer());
    }

    [Fact]
    public void Result_InterstitialEveryGkcpResultsAndReliveVideo()
    {
        ToMerge();
        App.hbCheck = "1";
        Pass(7);
        PlayerControl._instance.isPass = false;
        Result(0.1f);
        Result(0.1f);
        // AdNum counts results: two give 2, and a result under isNoXin_Relive only clears that
        // flag without counting.
        Assert.Equal(2, App.AdNum);
        UserData._instance.isNoXin_Relive = true;
        Result(0.1f);
        Assert.False(UserData._instance.isNoXin_Relive);
        Assert.Equal(2, App.AdNum);
        Result(0.1f);
        // The third counted result takes the counter back to 0 and the next one to 1. With gkcp
        // set to 0 it goes straight to 0.
        Assert.Equal(0, App.AdNum);
        Result(0.1f);
        Assert.Equal(1, App.AdNum);
        App.gkcp = 0;
        Result(0.1f);
        Assert.Equal(0, App.AdNum);
    }

    [Fact]
    public void Result_GetAndDoubleGet()
    {
        ToMerge();
        UserData._instance.getSpeed = 1;
        Pass(0);
        Result(0.1f);
        // Passing the teaching level raises TeachMergeTimes to 1. With getSpeed 1, collecting pays
        // 18 to 22 coins and opens PointLayer with its experience panel.
        Assert.Equal(1, GameData._instance.GetInt("TeachMergeTimes", 0));
        Assert.Contains("322 教学关红包领取", SDKTool._instan.sent);
        Click("GetBtn");
        Driver.Wait(2);
        Assert.InRange(UserData._instance.CoinNum, 17.99, 22.01);
        Assert.IsType<PointLayer>(Driver.ShownLayer());
        Assert.True(PointLayer._instance.ExpUI.activeSelf);

        UIMgr.Instance.HideDlg<ShowHongbaoDlg>();
        Pass(3, 22);
        Result();
        Driver.Ads(false);
        // A failed ad pays nothing and leaves DoubleGetBtn enabled. A watched ad pays 4 diamonds,
        // twice the 2 of point 3, and returns to merge.
        Click("DoubleGetBtn");
        Driver.Wait(2);
        Assert.Equal(0, App.DiamondNum);
        Assert.True(Res.DoubleGetBtn.enabled);
        Driver.Ads(true);
        Click("DoubleGetBtn");
        Driver.Wait(2);
        Assert.Equal(4, App.DiamondNum, 6);
        Assert.IsType<MergeLayer>(Driver.ShownLayer());

        GameInfo.Instance._gameMode = GameMode.EndlessGame;
        G_EndlessPlayer.Instance.score = 1500;
        UserData._instance.endlessNewRecord = true;
        UserData._instance.getCoinNumOnce = 30;
        // An endless result of 1500 with the record flag set shows the new-record text, saves 1500
        // as endlessMax, offers 30 coins and logs the over-1000 m event.
        Result(0.1f);
        Assert.Equal("新记录", Res.text2.text);
        Assert.Equal(1500, App.endlessMax);
        Assert.Equal("金币+30", Res.endlessCoinNum.text);
        Assert.Contains("249 左右滑球结算超过1000m", SDKTool._instan.sent);
        double coins = UserData._instance.CoinNum;
        Click("GetBtn");
        Driver.Wait(2);
        Assert.Equal(coins + 30, UserData._instance.CoinNum, 6);
        Assert.IsType<MergeLayer>(Driver.ShownLayer());
    }

    [Fact]
    public void Result_AgainRestartsEachMode()
    {
        ToMerge();
        Driver.Wait(2.5f);
        Pass(3);
        PlayerControl._instance.isPass = false;
        // SceneIndex 6 selects fog colour and road texture 6 for the restart, and SceneIndex is
        // then set back to 0.
        App.SceneIndex = 6;
        Result(0.1f);
        Click("AgainBtn");
        Assert.IsType<MainLayer>(Driver.ShownLayer());
        // Restarting point 3 rebuilds roads 3 to 5 with endIndex 2 and a fog end distance of 110.
        Assert.Equal(new[] { "Road_3(Clone)", "Road_4(Clone)", "Road_5(Clone)" }, RoadPool._instance.createRoadList.Select(r => r.name));
        Assert.Equal(2, RoadPool._instance.endIndex);
        Assert.True(GameInfo.Instance.pointScene.activeSelf);
        Assert.Equal(RoadPool._instance.fogColorList[6], RenderSettings.fogColor);
        Assert.Same(RoadPool._instance.NewRoadTexture[6], RoadPool._instance.NewRoadMat.mainTexture);
        Assert.Equal(0, App.SceneIndex);
        Assert.Equal(110, RenderSettings.fogEndDistance);

        GameInfo.Instance._gameMode = GameMode.Goal;
        App.GoalCurrentID = 1;
        Result(0.1f);
        Click("AgainBtn");
        Assert.IsType<GoalRunLayer>(Driver.ShownLayer());
        Assert.True(GameInfo.Instance.goalScene.activeSelf && GameInfo.Instance.isPlaying && Run.goalGameUI.activeSelf);
        // Goal Again at GoalCurrentID 1 sets allNum to 4, shows background 1 and sets a fog end
        // distance of 3000.
        Assert.Equal(4, GoalControl._instance.allNum);
        Assert.True(GameInfo.Instance.bgObjList[1].activeSelf && !GameInfo.Instance.bgObjList[0].activeSelf);
        Assert.Equal(3000, RenderSettings.fogEndDistance);
        Assert.Contains("236 开始左右灌篮第2关", SDKTool._instan.sent);

        GameInfo.Instance._gameMode = GameMode.EndlessGame;
        UserData._instance.endlessNewRecord = true;
        Player.score = 50;
        Result(0.1f);
        Click("AgainBtn");
        Assert.IsType<GoalRunLayer>(Driver.ShownLayer());
        // Endless Again shows the last score (50) as the best, resets the score to 0 and clears
        // the record flag.
        Assert.Equal("50M", Run.endlessMaxShow.text);
        Assert.Equal(0, Player.score);
        Assert.True(Run.endlessGameUI.activeSelf && GameInfo.Instance.endlessScene.activeSelf);
        Assert.False(UserData._instance.endlessNewRecord);

        GameInfo.Instance._gameMode = GameMode.JumpGame;
        App.jumpCheckpointId = 2;
        Result(0.1f);
        Click("AgainBtn");
        Assert.IsType<GoalRunLayer>(Driver.ShownLayer());
        Assert.True(Run.jumpInfo2.jumpInfoObj.activeSelf && GameInfo.Instance.jumpScene.activeSelf);
        // Jump Again at id 2 starts the run and logs the start event for level 3.
        Assert.Contains("263 左右弹球开始第3关", SDKTool._instan.sent);
    }
}
