using System;
using System.Linq;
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
        foreach ((DateTime day, int left) in new[] { (DateTime.Now.AddDays(-1), 0), (DateTime.Now, 4) })
        {
            SceneBuilder.Build(prefs);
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
    public void Loading_CachesBundleAssetsByTypeAndNameAndHandsOverOnce()
    {
        ResourceManager rm = ResourceManager.Instance;
        Assert.True(rm.loadPercent < 1);
        Assert.Null(rm.GetResource<GameObject>("Road_0"));
        ToMerge();
        Assert.Null(rm.GetResource<GameObject>("Road_0"));
        Driver.Wait(1.2f);
        Assert.Equal("Road_0", rm.GetResource<GameObject>("Road_0").name);
        Assert.Equal("Road_5", rm.GetResource<GameObject>("Road_5").name);
        Assert.Null(rm.GetResource<Sprite>("Road_0"));
        Assert.Null(rm.GetResource<GameObject>("Road_X"));
        Click("CheckBtn");
        Driver.Wait(0.5f);
        Assert.IsType<CheckLayer>(Driver.ShownLayer());
    }
}
