/*
 * Covers start-up and loading. The splash hands over to the merge screen once loading reaches 1,
 * and at first only the splash layer exists. Daily counters reset only when the saved login day is
 * not today, and progress is saved on quit and on pause but not on resume. ResourceManager caches
 * bundle assets by type and name. Several tests call SceneBuilder.Build again on the same prefs
 * file to play an app restart within one test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void Start_ShowsSplashThenMergeOnceLoaded()
    {
        Assert.IsType<SplashLayer>(Driver.ShownLayer());
        ToMerge();
        Assert.Equal(1f, ResourceManager.Instance.loadPercent);
    }

    [Fact]
    public void Start_RegistersScreensShowsOnlySplashAndHidesRanking()
    {
        UIMgr ui = UIMgr.Instance;
        Assert.True(ui.IsShowLayer(SplashLayer._instance));
        Assert.Equal(new[] { "SplashLayer" }, ui.GetComponentsInChildren<BaseLayer>().Select(l => l.name));
        Assert.Empty(Driver.OpenDialogs());
        Assert.False(ui.IsShowDlg());
        Assert.False(ui.rankingPage.activeSelf);
        ui.ShowDlg<SkinDlg>();
        Assert.Equal(new[] { "SkinDlg" }, Driver.OpenDialogs().Select(d => d.name));
    }

    [Fact]
    public void Start_ResetsDailyCountersOnlyOnANewDay()
    {
        // Yesterday's date resets every daily counter to 0, while today's date keeps the 4 written
        // before the frame.
        foreach ((DateTime day, int left) in new[] { (DateTime.Now.AddDays(-1), 0), (DateTime.Now, 4) })
        {
            SceneBuilder.Build(prefs);
            // The date is written as yyyyMMdd before the first frame, so the start-up code reads
            // it.
            PlayerPrefs.SetString("lastLogIn", day.ToString("yyyyMMdd"));
            AppData data = AppData.Instance;
            data.FirstAD_Merge = data.getADTimes_5 = data.useDiaTimes_5 = data.mergeTimes_20 = data.getBoxes = 4;
            data.isGetMask[2] = 4;
            Driver.Frame();
            Assert.Equal(new[] { left, left, left, left, left, left },
                new[] { data.FirstAD_Merge, data.getADTimes_5, data.useDiaTimes_5, data.mergeTimes_20, data.getBoxes, AppData.Instance.isGetMask[2] });
        }
    }

    [Fact]
    public void Start_WhatIsEarnedIsKeptWhenTheAppClosesAndLoadedAtTheNextStart()
    {
        ToMerge();
        Click("RewardBtn");
        Click("GetReward");
        Click("GetBtn");
        Driver.Wait(2);
        Click("CheckBtn");
        Click("AdBtn1");
        Driver.Wait(1);
        // Only the quit broadcast comes before the rebuild, so the 10 diamonds and the endless
        // unlock must come back from prefs.
        Host.Broadcast("OnApplicationQuit");

        SceneBuilder.Build(prefs);
        Driver.Frame();
        ToMerge();
        Click("CheckBtn");
        Assert.Equal("10", CheckLayer._instance.diaT.text);
        Assert.True(AppData.Instance.isLockEndless);
        Assert.False(CheckLayer._instance.AdBtn1.gameObject.activeSelf);
    }

    [Fact]
    public void Start_SavedWhenPausedButNotWhenResumed()
    {
        // Passing false plays a resume, which saves nothing, so the rebuild loads defaults (1, 0,
        // 0, 0, 1, 0 and 0 coins).
        foreach (bool pause in new[] { false, true })
        {
            AppData.Instance.MaxBallLv = 4;
            AppData.Instance.pointStarList[3] = 2;
            UserData user = UserData._instance;
            (user.CoinNum, user._keyNum, user._newStarNum, user.MyLevel, user.currentExp) = (12.5, 2, 5, 3, 40);
            Host.Broadcast("OnApplicationPause", pause);
            SceneBuilder.Build(prefs);
            user = UserData._instance;
            Assert.Equal(pause ? new[] { 4, 2, 2, 5, 3, 40 } : new[] { 1, 0, 0, 0, 1, 0 },
                new[] { AppData.Instance.MaxBallLv, AppData.Instance.pointStarList[3], user._keyNum, user._newStarNum, user.MyLevel, user.currentExp });
            Assert.Equal(pause ? 12.5 : 0, user.CoinNum);
        }
    }

    [Fact]
    public void Loading_CachesBundleAssetsByTypeAndNameAndHandsOverOnce()
    {
        ResourceManager rm = ResourceManager.Instance;
        Assert.True(rm.loadPercent < 1);
        // Before loading finishes, a lookup returns null instead of waiting.
        Assert.Null(rm.GetResource<GameObject>("Road_0"));
        ToMerge();
        Assert.Equal("Road_0", rm.GetResource<GameObject>("Road_0").name);
        Assert.Equal("Road_5", rm.GetResource<GameObject>("Road_5").name);
        // The type is part of the key: a Sprite under a cached GameObject's name is not found.
        Assert.Null(rm.GetResource<Sprite>("Road_0"));
        Assert.Null(rm.GetResource<GameObject>("Road_X"));
        Click("CheckBtn");
        Driver.Wait(0.5f);
        Assert.IsType<CheckLayer>(Driver.ShownLayer());
    }

    [Fact]
    public void Loading_BundlesNotLoadedSynchronouslyAreCachedAfterTheDelay()
    {
        ResourceManager rm = ResourceManager.Instance;
        ((List<string>)typeof(ResourceManager).GetField("syncLoadAssets", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(rm)).Clear();
        ToMerge();
        Assert.Null(rm.GetResource<GameObject>("Road_0"));
        Driver.Wait(1.2f);
        Assert.Equal("Road_0", rm.GetResource<GameObject>("Road_0").name);
    }
}
