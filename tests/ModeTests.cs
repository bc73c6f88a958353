/*
 * Covers CheckLayer, the mode menu, and PointLayer, the level grid that the level-based modes
 * open. Tests seed AppData fields such as MaxBallLv, MaxPoint or the mode flags before ToMerge,
 * then open the menu with CheckBtn and follow buttons through Click, Unlock and Driver.Ads. They
 * read back the shown layer, open dialogs, render fog, strings in SDKTool._instan.sent and the
 * AppData flags. An isLock flag set to true means that mode is open: the flags start false and
 * turn true when a lock clip ends.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ModeTests : SceneTest
{
    static AppData App => AppData.Instance;
    static CheckLayer Check => CheckLayer._instance;
    /// <summary>
    /// Indexes skinInfoList directly by the number in the skin names, so Skin(3) goes with curTank
    /// 3 and the name 球3.
    /// </summary>
    static SkinInfo Skin(int lv) => Check.skinInfoList[lv].GetComponent<SkinInfo>();

    [Fact]
    public void ModeSelect_ShowsSkinsLocksAndTeaching()
    {
        ToMerge();
        Click("CheckBtn");
        Assert.IsType<CheckLayer>(Driver.ShownLayer());
        // With default data both hongbao buttons show, and the tip panel stays hidden until TipBtn
        // is pressed.
        Assert.True(Check.hongbaoBtn.gameObject.activeSelf && Check.hongbaoTipBtn.gameObject.activeSelf);
        Assert.False(Check._HongbaoTipUI.activeSelf);
        Assert.Equal(32, Check.skinParent.childCount);
        Assert.Equal("球1", Check.skinName.text);
        Assert.Equal("磁力范围:104", Check.ciliT.text);
        Assert.Equal("1", Check.Lv.text);
        Assert.Equal(new Vector2(720, 770), Check.rect.sizeDelta);
        Assert.True(Check.TeachUI.activeSelf);
        // All four modes start locked, each with its lock and its ad button visible, and a second
        // of waiting opens none of them.
        foreach (var (suo, ad) in new[] { (Check.endlessSuo, Check.AdBtn1), (Check.goalSuo, Check.AdBtn2), (Check.jumpSuo, Check.AdBtn3), (Check.warSuo, Check.AdBtn4) })
        {
            Assert.True(suo.gameObject.activeSelf && ad.gameObject.activeSelf);
        }
        Driver.Wait(1);
        Assert.False(App.isLockEndless || App.isLockGoal || App.isLockJump || App.isLockWar);
        // The chosen skin is scaled to 1.6 and marked; skins above the reached level are drawn
        // black with a lock.
        Assert.Equal(new Vector3(1.6f, 1.6f, 1.6f), Skin(1).info.localScale);
        Assert.True(Skin(1).choose.activeSelf);
        Assert.Equal(Color.black, Skin(2).skin.color);
        Assert.True(Skin(2).suo.activeSelf);
    }

    [Fact]
    public void ModeSelect_LocksOpenByMaxBallLvAfterTheClip()
    {
        // Seeded state: MaxBallLv 6 reaches endless and goal but not war, jump is already open,
        // and hbCheck "1" hides the hongbao buttons. curTank 3 selects skin 3, and the teach panel
        // is not shown in this state.
        App.MaxBallLv = 6;
        App.isLockJump = true;
        App.hbCheck = "1";
        App.curTank = 3;
        ToMerge();
        Click("CheckBtn");
        Assert.False(Check.hongbaoBtn.gameObject.activeSelf || Check.hongbaoTipBtn.gameObject.activeSelf);
        Assert.False(Check.TeachUI.activeSelf);
        Assert.Equal("磁力范围:111", Check.ciliT.text);
        Assert.Equal("球3", Check.skinName.text);
        // Newly reached modes first play their lock clip with the flag still false. Only after 0.6
        // s are the flags set, the jiesuo objects shown, and the lock and ad buttons hidden. Jump,
        // already open, shows neither from the start.
        Assert.True(Check.endlessSuo.isPlaying && Check.goalSuo.isPlaying);
        Assert.False(App.isLockEndless || App.isLockGoal);
        Assert.False(Check.jumpSuo.gameObject.activeSelf || Check.AdBtn3.gameObject.activeSelf);
        Driver.Wait(0.6f);
        Assert.True(App.isLockEndless && App.isLockGoal && Check.jiesuo1.activeSelf && Check.jiesuo2.activeSelf);
        Assert.False(Check.endlessSuo.gameObject.activeSelf || Check.AdBtn1.gameObject.activeSelf || Check.AdBtn2.gameObject.activeSelf);
        // War is still locked at MaxBallLv 6.
        Assert.True(Check.warSuo.gameObject.activeSelf && Check.AdBtn4.gameObject.activeSelf && !App.isLockWar);
        // Skins up to level 6 are white and unlocked; level 7 is still black and locked.
        Assert.Equal(Color.white, Skin(6).skin.color);
        Assert.Equal(Color.black, Skin(7).skin.color);
        Assert.True(Skin(7).suo.activeSelf && !Skin(6).suo.activeSelf);
        Assert.True(Skin(3).choose.activeSelf);

        // a second show refreshes: the old choice shrinks back, newly reached skins open
        App.MaxBallLv = 8;
        App.curTank = 8;
        Click("ReturnMergeBtn");
        Click("CheckBtn");
        // There are still 32 children after the second show, so the skins are refreshed in place
        // rather than added again.
        Assert.Equal(32, Check.skinParent.childCount);
        Assert.Equal(new Vector3(1, 1, 1), Skin(3).info.localScale);
        Assert.False(Skin(3).choose.activeSelf);
        Assert.Equal(new Vector3(1.6f, 1.6f, 1.6f), Skin(8).info.localScale);
        Assert.Equal(Color.white, Skin(8).skin.color);
        // MaxBallLv 8 reaches war, so its lock clip starts. Returning to the merge screen before
        // the clip ends leaves isLockWar false even a second later.
        Assert.True(Check.warSuo.isPlaying);
        Click("ReturnMergeBtn");
        Driver.Wait(1);
        Assert.False(App.isLockWar);
    }

    [Fact]
    public void ModeButtons_OpenTheirLayers()
    {
        ToMerge();
        Click("CheckBtn");
        // Checkpoint needs no unlock: it opens PointLayer at once and sets the fog end to 110.
        Click("CheckPointBtn");
        Assert.IsType<PointLayer>(Driver.ShownLayer());
        Assert.Equal(GameMode.Checkpoint, GameInfo.Instance._gameMode);
        Assert.Equal(110, RenderSettings.fogEndDistance);
        Click("ReturnBtn");
        Assert.IsType<CheckLayer>(Driver.ShownLayer());

        // Goal is unlocked first. It enables goalScene, sets isPlaying even while its level grid
        // is shown, and uses linear fog ending at 1500.
        Unlock("AdBtn2");
        Click("GoalGameBtn");
        Assert.IsType<PointLayer>(Driver.ShownLayer());
        Assert.Equal(GameMode.Goal, GameInfo.Instance._gameMode);
        Assert.True(GameInfo.Instance.goalScene.activeSelf && GameInfo.Instance.isPlaying);
        Assert.Equal(FogMode.Linear, RenderSettings.fogMode);
        Assert.Equal(1500, RenderSettings.fogEndDistance);
        Click("ReturnBtn");

        // Jump uses the same PointLayer, with its own mode label.
        Unlock("AdBtn3");
        Click("JumpGameBtn");
        Assert.Equal(GameMode.JumpGame, GameInfo.Instance._gameMode);
        Assert.Equal("左右弹球", PointLayer._instance.currentMode.text);
        Click("ReturnBtn");

        // Endless skips the level grid and goes straight to GoalRunLayer. It uses squared
        // exponential fog coloured by fogColorList[8] and sends one analytics string.
        Unlock("AdBtn1");
        Click("EndlessGameBtn");
        Assert.IsType<GoalRunLayer>(Driver.ShownLayer());
        Assert.Equal(GameMode.EndlessGame, GameInfo.Instance._gameMode);
        Assert.True(GameInfo.Instance.endlessScene.activeSelf);
        Assert.Equal(FogMode.ExponentialSquared, RenderSettings.fogMode);
        Assert.Equal(RoadPool._instance.fogColorList[8], RenderSettings.fogColor);
        Assert.Contains("248 开始左右滑球", SDKTool._instan.sent);

        // Shoot is started without any unlock and shows the shoot UI and scene inside
        // GoalRunLayer.
        UIMgr.Instance.ShowLayer<CheckLayer>();
        Click("StartShootBtn");
        Assert.IsType<GoalRunLayer>(Driver.ShownLayer());
        Assert.True(GoalRunLayer._instance.shootGameUI.activeSelf && GameInfo.Instance.shootScene.activeSelf);

        UIMgr.Instance.ShowLayer<CheckLayer>();
        // War opens MatchLayer and enables both pointScene and AIScene.
        Unlock("AdBtn4");
        Click("WarGameBtn");
        Assert.IsType<MatchLayer>(Driver.ShownLayer());
        Assert.Equal(GameMode.WarMode, GameInfo.Instance._gameMode);
        Assert.True(GameInfo.Instance.pointScene.activeSelf && GameInfo.Instance.AIScene.activeSelf);

        UIMgr.Instance.ShowLayer<CheckLayer>();
        // The three buttons stack PeopleDlg, SkinDlg and HongbaoDlg in that order. After
        // HongbaoDlg is hidden in code, CloseBtn closes SkinDlg, which leaves PeopleDlg.
        Click("PeopleBtn");
        Click("TailBtn");
        Click("HongbaoBtn");
        Assert.Equal(new[] { "PeopleDlg", "SkinDlg", "HongbaoDlg" }, Driver.OpenDialogs().Select(d => d.name));
        UIMgr.Instance.HideDlg<HongbaoDlg>();
        Click("CloseBtn");
        Assert.Equal(new[] { "PeopleDlg" }, Driver.OpenDialogs().Select(d => d.name));
        Click("TipBtn");
        Assert.True(Check._HongbaoTipUI.activeSelf);
        Click("ReturnMergeBtn");
        Assert.IsType<MergeLayer>(Driver.ShownLayer());
    }

    [Fact]
    public void ModeButtons_AdButtonsUnlockOnlyAfterAWatchedAd()
    {
        ToMerge();
        Click("CheckBtn");
        // While endless is locked, its button cannot be clicked.
        Assert.False(Driver.Click("EndlessGameBtn"));
        // With the ad set to fail, AdBtn1 changes nothing: the flag stays false, and both the lock
        // and the ad button still show.
        Driver.Ads(false);
        Click("AdBtn1");
        Driver.Wait(1);
        Assert.False(App.isLockEndless);
        Assert.True(Check.AdBtn1.gameObject.activeSelf && Check.endlessSuo.gameObject.activeSelf);
        Assert.False(Driver.Click("EndlessGameBtn"));

        // A watched ad hides AdBtn1 at once and plays the lock clip. The flag turns true 0.6 s
        // later, and only then does the mode button start endless.
        Driver.Ads(true);
        Click("AdBtn1");
        Assert.False(Check.AdBtn1.gameObject.activeSelf);
        Assert.True(Check.endlessSuo.isPlaying);
        Assert.False(App.isLockEndless);
        Driver.Wait(0.6f);
        Assert.True(App.isLockEndless && Check.jiesuo1.activeSelf);
        Assert.False(Check.endlessSuo.gameObject.activeSelf);
        Click("EndlessGameBtn");
        Assert.IsType<GoalRunLayer>(Driver.ShownLayer());
        UIMgr.Instance.ShowLayer<CheckLayer>();
        // AdBtn4 opens only war; goal and jump stay locked.
        Click("AdBtn4");
        Driver.Wait(0.6f);
        Assert.True(App.isLockWar && !App.isLockGoal && !App.isLockJump);
    }

    [Fact]
    public void ModeButtons_PaidButtonsPayOnlyAfterAWatchedAd()
    {
        ToMerge();
        Click("CheckBtn");
        // With failed ads, each of the three buttons still sends its analytics string, in click
        // order. Nothing else changes: no dialog opens, no hearts or skill uses are added, and
        // getADTimes_5 stays 0.
        Driver.Ads(false);
        Click("R_propBtn");
        Click("XinBtn");
        Click("SkillAdBtn");
        Driver.Wait(2);
        Assert.Empty(Driver.OpenDialogs());
        Assert.Equal(0, App._xinNum);
        Assert.Equal(0, App.skillNum);
        Assert.Equal(0, App.getADTimes_5);
        Assert.Equal(new[] { "246 滑球大招主界面广告获得", "135 玩法选择爱心广告点击次数", "17 主界面视频获得大招使用次数" }, SDKTool._instan.sent);

        Driver.Ads(true);
        // A watched skill ad adds one skill use, shown in skillNum, and shows hecheng_tank.
        Click("SkillAdBtn");
        Assert.Equal("1", Check.skillNum.text);
        Assert.True(Check.hecheng_tank.gameObject.activeSelf);
        // A watched heart ad gives 2 hearts once its pieces land, and getXinNum counts 1.
        Click("XinBtn");
        Driver.Wait(2);
        Assert.Equal(2, App._xinNum);
        Assert.Equal(1, App.getXinNum);
        // A watched prop ad opens only OpenBoxDlg, set to the prop reward with the coin hidden.
        // After these three watched ads, getADTimes_5 is 3 while _GetADTimes is 2.
        Click("R_propBtn");
        Assert.IsType<OpenBoxDlg>(Driver.OpenDialogs().Single());
        Assert.Equal("无敌大招1", OpenBoxDlg._instance.RewardT.text);
        Assert.True(OpenBoxDlg._instance.R_prop.activeSelf && !OpenBoxDlg._instance.Coin.activeSelf);
        Assert.Equal(3, App.getADTimes_5);
        Assert.Equal(2, App._GetADTimes);
    }

    [Fact]
    public void ModeButtons_WarLayoutsTakeTurnsByWarID()
    {
        ToMerge();
        Click("CheckBtn");
        Unlock("AdBtn4");
        // With warID 4 the first start builds WarRoad1, created inactive. Starts at 5 and 6 build
        // WarRoad2 and WarRoad0, leaving warID 7, which matches warID modulo 3 choosing the road
        // and each start adding one. The list holds only the newest road each time.
        RoadPool._instance.warID = 4;
        Click("WarGameBtn");
        Assert.Equal("WarRoad1(Clone)", RoadPool._instance.createRoadList.Single().name);
        Assert.False(RoadPool._instance.createRoadList[0].activeSelf);
        Assert.Contains("129 竞技模式开始游戏次数", SDKTool._instan.sent);
        UIMgr.Instance.ShowLayer<CheckLayer>();
        Click("WarGameBtn");
        Assert.Equal("WarRoad2(Clone)", RoadPool._instance.createRoadList.Single().name);
        UIMgr.Instance.ShowLayer<CheckLayer>();
        Click("WarGameBtn");
        Assert.Equal("WarRoad0(Clone)", RoadPool._instance.createRoadList.Single().name);
        Assert.Equal(7, RoadPool._instance.warID);
    }

    static PointLayer Point => PointLayer._instance;
    static PointInfo Cell(int i) => Point.points[i];
    /// <summary>
    /// Open reads whether a cell's Button is enabled.
    /// </summary>
    static bool Open(int i) => Cell(i).GetComponent<UnityEngine.UI.Button>().enabled;
    /// <summary>
    /// Gives the cell colour as an index into pointSprites. The tests below expect 0 for an open
    /// current cell, 1 for a passed one, 2 for a locked reward cell and 3 for a locked cell.
    /// </summary>
    static int Sprite(int i) => Point.pointSprites.IndexOf(Cell(i).pointColor.sprite);

    [Fact]
    public void LevelSelect_CheckpointGridShowsLockedCurrentPassedAndReward()
    {
        // MaxPoint 60, with stars stored for cells 3 and 51. Checkpoint cells show their own
        // index, so cell 3 reads "3", and cell 0 has its own two-line label. The parent holds 101
        // children for the 100 cells.
        App.MaxPoint = 60;
        App.pointStarList[3] = 2;
        App.pointStarList[51] = 3;
        ToMerge();
        Click("CheckBtn");
        Click("CheckPointBtn");
        Assert.Equal("疯狂粘方块", Point.currentMode.text);
        Assert.Equal(101, Point.parent.childCount);
        Assert.True(Point.teachInfo.gameObject.activeSelf);
        Assert.Equal("高等级球\n体验关", Cell(0).point.text);
        Assert.Equal("3", Cell(3).point.text);
        Assert.True(Open(3) && Sprite(3) == 1 && Cell(3).stars.Count(s => s.activeSelf) == 2);
        // Cells through 49 are open. At MaxPoint 60, cell 50 is a locked reward cell (sprite 2)
        // with the coin shown in place of its number. Cells 51, 55 and 60 are locked with no stars
        // shown, even cell 51 whose stored value is 3.
        Assert.True(Open(49) && !Open(50) && Sprite(50) == 2 && Cell(50).coinReward.activeSelf && !Cell(50).point.gameObject.activeSelf);
        Assert.True(!Open(51) && Sprite(51) == 3 && Cell(51).stars.Count(s => s.activeSelf) == 0 && Cell(51).jiesuoAnima.gameObject.activeSelf);
        Assert.True(!Open(55) && Sprite(55) == 3 && !Open(60) && Sprite(60) == 3);
        Assert.DoesNotContain(Cell(55).stars, s => s.activeInHierarchy);

        // a second show refreshes the same 100 cells; MaxPoint 12 opens with the one-time animation
        Click("ReturnBtn");
        // MaxPoint 12 with isUnlock set: cell 12 starts locked with its unlock clip playing, and
        // the flag is consumed at once. After 0.6 s the cell is open and current, shows its number
        // and plays its effect. Cell 13 stays locked.
        App.MaxPoint = 12;
        PlayerControl._instance.isUnlock = true;
        Click("CheckPointBtn");
        Assert.Equal(101, Point.parent.childCount);
        Assert.Equal(100, Point.points.Count);
        Assert.True(!Open(13) && Sprite(13) == 3 && !Cell(13).point.gameObject.activeSelf);
        Assert.False(PlayerControl._instance.isUnlock);
        Assert.True(!Open(12) && Sprite(12) == 3 && Cell(12).jiesuoAnima.isPlaying && !Cell(12).point.gameObject.activeSelf);
        Driver.Wait(0.6f);
        Assert.True(Open(12) && Sprite(12) == 0 && Cell(12).effect.activeSelf && Cell(12).point.gameObject.activeSelf);
        // The clip plays once only: a further show has cell 12 open with no clip and no effect.
        Click("ReturnBtn");
        Click("CheckPointBtn");
        Assert.True(Open(12) && Sprite(12) == 0 && !Cell(12).jiesuoAnima.gameObject.activeSelf && !Cell(12).effect.activeSelf);
    }

    [Fact]
    public void LevelSelect_RewardCellAtMaxPointIsClickable()
    {
        // The reward cell at MaxPoint 10 is open and current with its coin still shown. With
        // isUnlock set, it runs the same locked-then-open clip and keeps the coin.
        App.MaxPoint = 10;
        ToMerge();
        Click("CheckBtn");
        Click("CheckPointBtn");
        Assert.True(Open(10) && Sprite(10) == 0 && Cell(10).coinReward.activeSelf && !Cell(10).jiesuoAnima.gameObject.activeSelf);
        Click("ReturnBtn");
        PlayerControl._instance.isUnlock = true;
        Click("CheckPointBtn");
        Assert.True(!Open(10) && Sprite(10) == 3 && !PlayerControl._instance.isUnlock);
        Driver.Wait(0.6f);
        Assert.True(Open(10) && Sprite(10) == 0 && Cell(10).coinReward.activeSelf);
    }

    [Fact]
    public void LevelSelect_GoalAndJumpGridsOpenOnlyTheirLevels()
    {
        // Setting both flags true opens goal and jump without the ad step. Goal cells are numbered
        // from 1, so cell 0 reads "1". GoalMaxID 5 opens cells 0 to 2, while cells 3 and 5 stay
        // locked.
        App.isLockGoal = App.isLockJump = true;
        App.GoalMaxID = 5;
        App.goalStarList[0] = 3;
        ToMerge();
        Click("CheckBtn");
        Click("GoalGameBtn");
        Assert.Equal("左右灌篮", Point.currentMode.text);
        // The goal grid hides teachInfo.
        Assert.False(Point.teachInfo.gameObject.activeSelf);
        Assert.Equal("1", Cell(0).point.text);
        Assert.True(Open(0) && Open(1) && Open(2) && Cell(0).stars.Count(s => s.activeSelf) == 3);
        Assert.True(!Open(3) && !Open(5) && Sprite(5) == 3);
        Click("ReturnBtn");

        // GoalMaxID 1 with GoalControl's isUnlock set: cell 1 plays its clip, the flag is
        // consumed, and the cell opens after 0.6 s. Cell 2 stays locked.
        App.GoalMaxID = 1;
        GoalControl._instance.isUnlock = true;
        Click("GoalGameBtn");
        Assert.True(Open(0) && !Open(1) && Cell(1).jiesuoAnima.isPlaying && !GoalControl._instance.isUnlock);
        Driver.Wait(0.6f);
        Assert.True(Open(1) && Sprite(1) == 0 && !Open(2));
        Click("ReturnBtn");

        // Jump uses GameInfo.isUnlock_Jump. jumpMaxID 11 plays the clip on cell 11, which is
        // labelled 12. Once open, the cell shows the one star stored in jumpStarList[11], and cell
        // 10 shows as passed.
        App.jumpMaxID = 11;
        App.jumpStarList[11] = 1;
        GameInfo.Instance.isUnlock_Jump = true;
        Click("JumpGameBtn");
        Assert.Equal("12", Cell(11).point.text);
        Assert.True(Open(10) && Sprite(10) == 1 && !Open(11) && Cell(11).jiesuoAnima.isPlaying && !GameInfo.Instance.isUnlock_Jump);
        Driver.Wait(0.6f);
        Assert.True(Open(11) && Sprite(11) == 0 && Cell(11).stars.Count(s => s.activeSelf) == 1 && !Open(12) && Sprite(12) == 3);
    }

    [Fact]
    public void LevelSelect_ACellPressStartsItsLevel()
    {
        // With MaxPoint 3, cell 4 does not take a click. Cell 2 starts level 2 on MainLayer,
        // enables pointScene and builds roads 2, 3 and 4.
        App.MaxPoint = 3;
        App.GoalCurrentID = 2;
        ToMerge();
        Click("CheckBtn");
        Click("CheckPointBtn");
        Assert.False(Driver.Click("PointInfo(Clone)", 4));
        Click("PointInfo(Clone)", 2);
        Assert.IsType<MainLayer>(Driver.ShownLayer());
        Assert.Equal(2, App.CurrentPoint);
        Assert.Equal(new[] { "Road_2(Clone)", "Road_3(Clone)", "Road_4(Clone)" }, RoadPool._instance.createRoadList.Select(r => r.name));
        Assert.True(GameInfo.Instance.pointScene.activeSelf && GameInfo.Instance.isPlaying);
        UIMgr.Instance.ShowLayer<PointLayer>();
        // teachInfo starts the level numbered -1, which builds two roads.
        Click("teachInfo");
        Assert.Equal(-1, App.CurrentPoint);
        Assert.Equal(2, RoadPool._instance.createRoadList.Count);

        UIMgr.Instance.ShowLayer<CheckLayer>();
        // A goal cell press opens GoalRunLayer with the teach panel and sets GoalCurrentID to 0
        // over the seeded 2. After the panel is closed and Pinger pressed, three balls are in the
        // pool four seconds later.
        Unlock("AdBtn2");
        Click("GoalGameBtn");
        Click("PointInfo(Clone)");
        Assert.IsType<GoalRunLayer>(Driver.ShownLayer());
        Assert.Equal(0, App.GoalCurrentID);
        Assert.True(GoalRunLayer._instance.GoalTeachUI.activeSelf);
        Click("CloseTeachBtn");
        Click("Pinger");
        Driver.Wait(4);
        Assert.Equal(3, GoalPool._instance.createGoalItemList.Count(b => b._itemType == GoalItemType.GoalItem_Ball));
    }

    [Fact]
    public void LevelSelect_TeachThenTrialPopupOnce()
    {
        // The GameData counter TeachMergeTimes steers the popups. With fresh data the teach panel
        // shows. Set to 1, the next show opens the trial popup and raises the counter to 2, and at
        // 2 neither shows. Set back to 0 with MaxBallLv 2, the teach panel stays hidden.
        ToMerge();
        Click("CheckBtn");
        Click("CheckPointBtn");
        Assert.True(Point.TeachUI.activeSelf && !Point.ExpUI.activeSelf);
        GameData._instance.SetInt("TeachMergeTimes", 1);
        Click("ReturnBtn");
        Click("CheckPointBtn");
        Assert.True(Point.ExpUI.activeSelf && !Point.TeachUI.activeSelf);
        Assert.Equal(2, GameData._instance.GetInt("TeachMergeTimes", 0));
        Click("ReturnBtn");
        Click("CheckPointBtn");
        Assert.False(Point.ExpUI.activeSelf || Point.TeachUI.activeSelf);
        GameData._instance.SetInt("TeachMergeTimes", 0);
        App.MaxBallLv = 2;
        Click("ReturnBtn");
        Click("CheckPointBtn");
        Assert.False(Point.TeachUI.activeSelf);
    }
}
