/*
 * Scene-level tests drive the game's UI through simulated clicks, keys, frames and waits, then
 * assert which dialogs are open, which layer is shown and what the HUD and localized labels
 * display. Open dialog names are compared as ordered arrays, so order is checked as well as
 * membership. Two tests read private fields by reflection: `ResourceManager.resourceDic` to seed a
 * prefab, and `UIMgr._showDlgs` to count open dialogs. Renaming either field makes `GetField`
 * return null, so those tests fail with a null reference at run time rather than at compile time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class UiTests : SceneTest
{
    /// <summary>
    /// A temp-directory path that must not exist, so that `LoadSprite` takes its error path; if
    /// such a file were present, the error-path test would load it instead.
    /// </summary>
    static readonly string missing = Path.Combine(Path.GetTempPath(), "no-such-picture.png");

    /// <summary>
    /// Returns the names in the order `OpenDialogs` yields them, so an array comparison also checks
    /// the order in which dialogs were opened.
    /// </summary>
    static string[] Dialogs() => Driver.OpenDialogs().Select(d => d.name).ToArray();

    static LocalizationText Label(string text)
    {
        var go = new GameObject("Label");
        // Placing the label under `ExitDlg`, found even when inactive, ties the label's text
        // refresh to that dialog being shown; the language tests rely on this link.
        go.transform.SetParent(UIMgr.Instance.GetComponentInChildren<ExitDlg>(true).transform);
        var label = go.AddComponent<LocalizationText>();
        label.text = text;
        return label;
    }

    [Fact]
    public void Layers_ButtonsSwitchLayersAndOpenCloseDialogs()
    {
        UIMgr ui = UIMgr.Instance;
        ToMerge();
        // Opening `RewardDlg` leaves `MergeLayer` shown, so dialogs overlay the current layer
        // instead of replacing it.
        Click("RewardBtn");
        Assert.Equal(new[] { "RewardDlg" }, Dialogs());
        Assert.True(ui.IsShowDlg());
        Assert.True(ui.IsShowLayer(MergeLayer._instance));
        Click("Close");
        Assert.Empty(Dialogs());
        Assert.False(ui.IsShowDlg());
        Click("CheckBtn");
        Assert.True(ui.IsShowLayer(CheckLayer._instance));
        Assert.False(MergeLayer._instance.gameObject.activeSelf);
        Click("PeopleBtn");
        Assert.Equal(new[] { "PeopleDlg" }, Dialogs());
        Click("ClosePeopleBtn");
        Assert.Empty(Dialogs());
        Click("ReturnMergeBtn");
        Assert.IsType<MergeLayer>(Driver.ShownLayer());
        Assert.False(CheckLayer._instance.gameObject.activeSelf);
    }

    [Fact]
    public void Layers_HideDlgClosesTheOldestAndReopenedNeedsTwoHides()
    {
        UIMgr ui = UIMgr.Instance;
        ui.ShowDlg<SkinDlg>();
        ui.ShowDlg<RankDlg>();
        ui.ShowDlg<ExitDlg>();
        Assert.Equal(new[] { "SkinDlg", "RankDlg", "ExitDlg" }, Dialogs());
        // With no type given, `HideDlg` closes the first entry in the list, which is the oldest
        // dialog (`SkinDlg`), not the most recent.
        ui.HideDlg();
        Assert.Equal(new[] { "RankDlg", "ExitDlg" }, Dialogs());
        // `ExitDlg` was shown once, so the second hide finds nothing to close and leaves `RankDlg`
        // open.
        ui.HideDlg<ExitDlg>();
        ui.HideDlg<ExitDlg>();
        Assert.Equal(new[] { "RankDlg" }, Dialogs());
        // Showing the already-open `RankDlg` again and then hiding it once leaves no dialog open.
        ui.ShowDlg<RankDlg>();
        ui.HideDlg<RankDlg>();
        Assert.Empty(Dialogs());
        Assert.False(ui.IsShowDlg());
        ui.ShowDlg<SkinDlg>();
        // The sibling indexes 1 here and 0 below record where a re-shown dialog is placed among
        // its siblings under the UI root.
        Assert.Equal(1, ui.GetComponentInChildren<SkinDlg>().transform.GetSiblingIndex());
        ui.HideDlg<RankDlg>();
        ui.HideDlg<SkinDlg>();
        ui.ShowDlg<ExitDlg>();
        Assert.Equal(0, ui.GetComponentInChildren<ExitDlg>().transform.GetSiblingIndex());
    }

    [Fact]
    public void Layers_DestroyedScreensLoadFromResourcesOrLogNotFound()
    {
        UIMgr ui = UIMgr.Instance;
        // Error output is captured so the "Not Find" messages can be asserted; the finally block
        // restores the previous writer even when an assertion throws.
        TextWriter err = Console.Error;
        var log = new StringWriter();
        Console.SetError(log);
        try
        {
            ui.ShowLayer<MainLayer>();
            // Passing `true` destroys the layer, which the following null lookup with
            // `includeInactive` confirms; nothing in the scene is left to reuse.
            ui.HideLayer<MainLayer>(true);
            Assert.Null(ui.GetComponentInChildren<MainLayer>(true));
            ui.ShowLayer<MainLayer>();
            // With the layer destroyed and no prefab to load, `ShowLayer` shows nothing and only
            // logs an error.
            Assert.Null(Driver.ShownLayer());
            Assert.Contains("Not Find Layer:MainLayer", log.ToString());
            ui.ShowDlg<RankDlg>();
            ui.HideDlg(true);
            ui.ShowDlg<RankDlg>();
            Assert.Contains("Not Find dlg:RankDlg", log.ToString());
            Assert.Empty(Dialogs());
        }
        finally { Console.SetError(err); }
        GameObject prefab = Host.CreateAsset("MainLayer");
        prefab.AddComponent<MainLayer>();
        // The private cache is keyed by asset type and then by name; `TryAdd` keeps any inner
        // dictionary that already exists before the `MainLayer` prefab is placed in it.
        var cache = (Dictionary<Type, Dictionary<string, object>>)typeof(ResourceManager)
            .GetField("resourceDic", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ResourceManager.Instance);
        cache.TryAdd(typeof(GameObject), new Dictionary<string, object>());
        cache[typeof(GameObject)]["MainLayer"] = prefab;
        ui.ShowLayer<MainLayer>();
        var shown = Assert.IsType<MainLayer>(Driver.ShownLayer());
        Assert.True(shown.gameObject.activeInHierarchy);
        // The loaded layer is parented next to `SplashLayer`, under the same container as the
        // scene's layers.
        Assert.Same(SplashLayer._instance.transform.parent, shown.transform.parent);
        ui.ShowLayer<CheckLayer>();
        ui.ShowLayer<MainLayer>();
        Assert.Same(shown, Driver.ShownLayer());
        Assert.Single(ui.GetComponentsInChildren<MainLayer>(true));
    }

    [Fact]
    public void Hud_ShowsCountsAndEscapeOpensExit()
    {
        UIMgr ui = UIMgr.Instance;
        ToMerge();
        UserData._instance.CoinNum = 1234;
        UserData._instance.DiamondNum = 999;
        UserData._instance._xinNum = 5;
        UserData._instance.getSpeed = 2500000;
        // One frame lets the HUD read the new `UserData` values; for example, 1234 shows as
        // "1.23K" and 2500000 as "2.50M" with the speed suffix.
        Driver.Frame();
        Assert.Equal(new[] { "1.23K", "999", "5", "2.50M/秒", "5", "999", "5", "999" }, new[] { ui.coinText, ui.diamondText, ui.xinText,
            ui.getSpeedText, ui._xinText, ui._diamondText, ui.openXin, ui.openDia }.Select(t => t.text));
        Driver.Key("Escape");
        Assert.Equal(new[] { "ExitDlg" }, Dialogs());
        Click("CloseBtn");
        Assert.Empty(Dialogs());
        // Closing with `CloseBtn` only hides `ExitDlg`; quitting is requested only by `ExitBtn`.
        Assert.False(Host.QuitRequested);
        var open = (System.Collections.IList)typeof(UIMgr).GetField("_showDlgs", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ui);
        // Holding Escape across three frames must not stack copies of `ExitDlg`; the private list
        // still holds exactly one entry.
        for (int i = 0; i < 3; i++)
        {
            Host.HoldKey(KeyCode.Escape);
            Driver.Frame();
        }
        Assert.Single(open);
        Click("ExitBtn");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void Hud_NumbersSwitchUnitAtEachThousand()
    {
        var shown = new List<string>();
        foreach (double coins in new[] { 0, 999.9, 1000, 999000, 1e6, 1e9, 1.5e12, 2e15 })
        {
            UserData._instance.CoinNum = coins;
            Driver.Frame();
            shown.Add(UIMgr.Instance.coinText.text);
        }
        // Values below 1000 show as whole numbers, so 999.9 shows as "999". Each thousand moves to
        // the next unit with two decimals. T is the top unit, so 2e15 becomes 2000 T, shown as
        // "2000.00T".
        Assert.Equal(new[] { "0", "999", "1.00K", "999.00K", "1.00M", "1.00B", "1.50T", "2000.00T" }, shown);
    }

    [Fact]
    public void Hud_EscapeIgnoredOnSplashRunAndGoalRun()
    {
        // Escape is ignored on `SplashLayer`, `GoalRunLayer` and `RunLayer`; only on `CheckLayer`
        // does it open `ExitDlg`.
        Assert.IsType<SplashLayer>(Driver.ShownLayer());
        Driver.Key("Escape");
        Assert.Empty(Dialogs());
        ToMerge();
        Click("CheckBtn");
        Click("StartShootBtn");
        Assert.IsType<GoalRunLayer>(Driver.ShownLayer());
        Driver.Key("Escape");
        Assert.Empty(Dialogs());
        UIMgr.Instance.ShowLayer<RunLayer>();
        Driver.Key("Escape");
        Assert.Empty(Dialogs());
        UIMgr.Instance.ShowLayer<CheckLayer>();
        Driver.Key("Escape");
        Assert.Equal(new[] { "ExitDlg" }, Dialogs());
        Click("CloseBtn");
        Assert.Empty(Dialogs());
    }

    [Fact]
    public void Hud_BangScreenOnListedModelsChangeAndRankingPage()
    {
        UIMgr ui = UIMgr.Instance;
        var rect = (RectTransform)new GameObject("Top").transform;
        foreach (string model in new[] { "Pixel 7", "iPhone10,4", "iPhone10,3", "iPhone10,6", "iPhone11,2", "iPhone11,6", "iPhone11,8" })
        {
            // The flag is reset on each pass so every model is judged on its own; only models
            // starting "iPhone1", except "iPhone10,4", move the rect down by 54.
            ui.isBang = false;
            SystemInfo.deviceModel = model;
            rect.anchoredPosition = Vector2.zero;
            ui.IsBangScreen(rect);
            Assert.Equal(model.StartsWith("iPhone1") && model != "iPhone10,4" ? -54f : 0f, rect.anchoredPosition.y);
        }
        SystemInfo.deviceModel = "Pixel 7";
        // The last model left `isBang` set, so a Pixel is shifted anyway and the offset stacks: 0
        // − 54 − 54 = −108.
        ui.IsBangScreen(rect);
        Assert.Equal(new Vector2(0, -108), rect.anchoredPosition);
        ui.openBtnList[1].transform.position = new Vector3(3, 4, 0);
        // `Change` copies the position of `openBtnList[1]` onto `openBtnList[0]`.
        ui.Change();
        Assert.Equal(new Vector3(3, 4, 0), ui.openBtnList[0].transform.position);
        ui.RankingPageShowHide(true);
        Assert.True(ui.rankingPage.activeSelf);
        ui.RankingPageShowHide(false);
        Assert.False(ui.rankingPage.activeSelf);
    }

    [Fact]
    public void Languages_TextShowsDeviceLanguageThenTheChangedOne()
    {
        // The scene is rebuilt with English as the system language, so the label first shows the
        // device language.
        Host.Load(() => { SceneBuilder.Build(prefs); Application.systemLanguage = SystemLanguage.English; });
        Driver.Frame();
        LocalizationText label = Label("#start#");
        ToMerge();
        // Escape opens `ExitDlg`, the label's parent, and showing it fills in the localized text.
        Driver.Key("Escape");
        Assert.Equal("Start", label.text);
        LocalizationManager.Instance.ChangeLanguage(SystemLanguage.ChineseSimplified);
        Assert.Equal("开始", label.text);
    }

    [Fact]
    public void Languages_UnknownKeyUnclosedKeyUnlistedLanguageAndHiddenText()
    {
        LocalizationManager.Instance.ChangeLanguage(SystemLanguage.English);
        // An unknown key keeps its name without the hashes; an unclosed key is dropped, leaving "x
        // ".
        LocalizationText label = Label("Go #merge#, #nokey#!");
        LocalizationText unclosed = Label("x #setting");
        UIMgr.Instance.ShowDlg<ExitDlg>();
        Assert.Equal("Go Merge, nokey!", label.text);
        Assert.Equal("x ", unclosed.text);
        // French has no entries, and the label then shows the Simplified Chinese text for
        // "#merge#".
        LocalizationManager.Instance.ChangeLanguage(SystemLanguage.French);
        Assert.Equal("Go 合成, nokey!", label.text);
        UIMgr.Instance.HideDlg<ExitDlg>();
        // A language change while the parent dialog is hidden does not touch the label; it updates
        // only once the dialog is shown again.
        LocalizationManager.Instance.ChangeLanguage(SystemLanguage.English);
        Assert.Equal("Go 合成, nokey!", label.text);
        UIMgr.Instance.ShowDlg<ExitDlg>();
        Assert.Equal("Go Merge, nokey!", label.text);
    }

    [Fact]
    public void RemotePicture_PngBecomesASpriteOfItsSizeAndIsCached()
    {
        string png = Path.GetTempFileName();
        File.WriteAllBytes(png, new byte[] { 0x89, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 64, 0, 0, 0, 32 });
        Sprite first = null, second = null;
        ResourceManager.Instance.LoadSprite(png, s => first = s);
        // The callback is not run synchronously; the wait lets the load finish.
        Assert.Null(first);
        Driver.Wait(0.1f);
        Assert.Equal((64, 32), (first.texture.width, first.texture.height));
        Assert.Equal(new Rect(0, 0, 64, 32), first.rect);
        // After the file is deleted, the second request still returns the same sprite, so it came
        // from the cache.
        File.Delete(png);
        ResourceManager.Instance.LoadSprite(png, s => second = s);
        Assert.Same(first, second);
    }

    [Fact]
    public void RemotePicture_NothingCachedOnErrorAndAPrefetchIsCached()
    {
        var got = new List<Sprite>();
        ResourceManager.Instance.LoadSprite(missing, got.Add);
        Driver.Wait(0.1f);
        Assert.Equal(new Sprite[] { null }, got);
        // A failed load is not cached: this request runs again and calls back only after the next
        // wait.
        ResourceManager.Instance.LoadSprite(missing, got.Add);
        Assert.Single(got);
        Driver.Wait(0.1f);
        Assert.Equal(2, got.Count);
        string png = Path.GetTempFileName();
        File.WriteAllBytes(png, new byte[24]);
        // A request with a null callback still loads and caches the picture, so the later request
        // is answered at once without any wait.
        ResourceManager.Instance.LoadSprite(png, null);
        Driver.Wait(0.1f);
        ResourceManager.Instance.LoadSprite(png, got.Add);
        Assert.Equal(3, got.Count);
        File.Delete(png);
    }

    [Fact]
    public void RotateButton_HoldStopsTheBallTurning()
    {
        Transform ball = ShowBallInfo._instance.ball;
        Vector3 before = ball.eulerAngles;
        Driver.Wait(0.5f);
        Assert.NotEqual(before, ball.eulerAngles);
        // Holding the button stops the ball's rotation, and releasing it resumes rotation.
        Assert.True(Driver.Press("RotateBtn"));
        before = ball.eulerAngles;
        Driver.Wait(0.5f);
        Assert.Equal(before, ball.eulerAngles);
        Driver.Release("RotateBtn");
        Driver.Wait(0.5f);
        Assert.NotEqual(before, ball.eulerAngles);
    }

    [Fact]
    public void RotateButton_PointerExitResumesAndOtherButtonsDoNotStop()
    {
        Driver.Press("RotateBtn");
        Assert.False(ShowBallInfo._instance.rotateBool);
        // Moving the pointer off the button while it is held also resumes rotation.
        ShowBallInfo._instance.GetComponentInChildren<ButtonPressed>().OnPointerExit(new PointerEventData());
        Assert.True(ShowBallInfo._instance.rotateBool);
        // A `ButtonPressed` on any other object does not stop the ball.
        new GameObject("OtherBtn").AddComponent<ButtonPressed>();
        Driver.Press("OtherBtn");
        Assert.True(ShowBallInfo._instance.rotateBool);
    }

    [Fact]
    public void CameraDepth_DepthSetAtStartUnlessAModeIsSet()
    {
        Assert.Equal(DepthTextureMode.Depth, GameInfo.Instance.MainCamera.depthTextureMode);
        // After a rebuild, a depth mode set before the next frame is kept instead of being
        // replaced with `Depth`.
        SceneBuilder.Build(prefs);
        GameInfo.Instance.MainCamera.depthTextureMode = DepthTextureMode.DepthNormals;
        Driver.Frame();
        Assert.Equal(DepthTextureMode.DepthNormals, GameInfo.Instance.MainCamera.depthTextureMode);
    }
}
