/*
 * xUnit tests that drive the game's dialogs (daily sign-in, reward box, characters and dances,
 * red-packet balance, cash packets, rank) through the scene harness and check what they change.
 * Each test first calls ToMerge, then presses buttons by name with Click, advances simulated time
 * with Driver.Wait or Driver.Frame, and sets ad outcomes with Driver.Ads. Assertions read dialog
 * singletons, PlayerPrefs keys, AppData and UserData totals, and the event log in
 * SDKTool._instan.sent. The sign-in tests share three PlayerPrefs keys, lastLogIn, logInNum and
 * getReward, which Yesterday seeds before the reward dialog opens.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogTests : SceneTest
{
    /// <summary>
    /// Read again on every use, so each assert sees whatever instance _Instance holds at that
    /// moment.
    /// </summary>
    static RewardDlg Reward => RewardDlg._Instance;
    /// <summary>
    /// Searches every root from Host.Roots, inactive children included, so a dialog is found even
    /// while hidden; First throws InvalidOperationException when no root holds a T.
    /// </summary>
    static T Find<T>() where T : Component => Host.Roots().SelectMany(r => r.GetComponentsInChildren<T>(true)).First();
    /// <summary>
    /// Seven letters, one per sign-in slot: y when yiling is active, else c when current is active,
    /// else n. yiling is checked first, so a slot with both active reads y. For example, "yyycnnn"
    /// means days one to three show yiling and day four is current.
    /// </summary>
    static string Slots() => string.Concat(Enumerable.Range(0, 7).Select(i => Reward.yiling[i].activeSelf ? "y" : Reward.current[i].activeSelf ? "c" : "n"));
    /// <summary>
    /// Stamps lastLogIn with yesterday's date in the yyyyMMdd form the game stores, so the next
    /// opening of the reward dialog counts as a new day's login that follows the given count and
    /// claim flag.
    /// </summary>
    static void Yesterday(int logInNum, int getReward)
    {
        PlayerPrefs.SetString("lastLogIn", DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
        PlayerPrefs.SetInt("logInNum", logInNum);
        PlayerPrefs.SetInt("getReward", getReward);
    }

    [Fact]
    public void SignIn_ClaimPaysTheDaysDiamondsAndHidesTheClaim()
    {
        ToMerge();
        Click("RewardBtn");
        Assert.Equal("cnnnnnn", Slots());
        Click("GetReward");
        Assert.False(Reward.gameObject.activeSelf);
        Assert.Contains("OpenBoxDlg/RewardT: 钻石10", Driver.Texts(OpenBoxDlg._instance));
        Click("GetBtn");
        // Totals are checked only after two simulated seconds, so anything the claim schedules
        // over time has run.
        Driver.Wait(2);
        Assert.Equal(10, AppData.Instance.DiamondNum);
        Assert.Empty(Driver.OpenDialogs());
        // Each sent entry is an event code, a space and a label; a first-day direct claim adds
        // exactly this one.
        Assert.Equal(new[] { "111 签到直接领取" }, SDKTool._instan.sent);
        Click("RewardBtn");
        Assert.Equal(1, PlayerPrefs.GetInt("getReward", 0));
        Assert.False(Reward.GetBtn.activeSelf);
    }

    [Fact]
    public void SignIn_TrackFollowsLoginCountAndClaimFlag()
    {
        // logInNum 3 with yesterday's date makes this the fourth login: three days show yiling,
        // day four is current. The new day also resets getReward from 1 to 0 and moves lastLogIn
        // to today.
        ToMerge();
        Yesterday(3, 1);
        Click("RewardBtn");
        Assert.Equal("yyycnnn", Slots());
        Assert.True(Reward.GetBtn.activeSelf);
        Assert.Equal(4, PlayerPrefs.GetInt("logInNum", 0));
        Assert.Equal(0, PlayerPrefs.GetInt("getReward", 1));
        Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), PlayerPrefs.GetString("lastLogIn", ""));
        Click("Close");
        Assert.False(Reward.gameObject.activeSelf);
        // A second opening on the same day keeps logInNum at 4, so the count rises once per day,
        // not once per opening.
        Click("RewardBtn");
        Assert.Equal("yyycnnn", Slots());
        Assert.True(Reward.GetBtn.activeSelf);
        Assert.Equal(4, PlayerPrefs.GetInt("logInNum", 0));
        Click("Close");
        // From the other tests: getReward 0 shows GetBtn, 1 follows GetReward and hides GetBtn,
        // and 2 follows WatchGet. With 2, both GetBtn and OkBtn are hidden.
        PlayerPrefs.SetInt("getReward", 2);
        Click("RewardBtn");
        Assert.Equal("yyycnnn", Slots());
        Assert.False(Reward.GetBtn.activeSelf);
        Assert.False(Reward.OkBtn.activeSelf);
    }

    [Fact]
    public void SignIn_EighthLoginPaysDayOneAndFourteenthDaySeven()
    {
        // The eighth login wraps to slot one. Login n lands on slot (n - 1) % 7, so 8 gives slot 0
        // and 14 gives slot 6.
        ToMerge();
        Yesterday(7, 1);
        Click("RewardBtn");
        Assert.Equal("cnnnnnn", Slots());
        Assert.True(Reward.GetBtn.activeSelf);
        Click("WatchGet");
        // WatchGet sets the claim flag to 2 and counts one ad in getADTimes_5, then pays the same
        // ten diamonds as a direct claim.
        Assert.Equal(2, PlayerPrefs.GetInt("getReward", 0));
        Assert.Equal(1, AppData.Instance.getADTimes_5);
        Assert.Equal("钻石10", OpenBoxDlg._instance.RewardT.text);
        Click("GetBtn");
        Driver.Wait(2);
        Assert.Equal(10, AppData.Instance.DiamondNum);
        // The fourteenth login lands on day seven, which pays 50, so the total goes from 10 to 60.
        Yesterday(13, 2);
        Click("RewardBtn");
        Assert.Equal("yyyyyyc", Slots());
        Click("GetReward");
        Assert.Equal(50, OpenBoxDlg._instance.addNum);
        Click("GetBtn");
        Driver.Wait(2);
        Assert.Equal(60, AppData.Instance.DiamondNum);
    }

    [Fact]
    public void SignIn_GetMoneyPaysTheDaysRedPacketAfterAnAd()
    {
        // Day one unclaimed again: GetMoney closes RewardDlg and opens ShowHongbaoDlg straight on
        // Show2. The 0.5 is added to both AllMoney and CumulativeMoney, one ad is counted, and a
        // second event joins the log.
        ToMerge();
        Yesterday(7, 0);
        Click("RewardBtn");
        Click("GetMoney");
        var packet = ShowHongbaoDlg._instance;
        Assert.False(Reward.gameObject.activeSelf);
        Assert.True(packet.Show2.activeSelf);
        Assert.Equal("0.5", packet.currentMoney.text);
        Assert.Equal("0.5元", packet.allMoney.text);
        Assert.Equal(0.5, AppData.Instance.AllMoney);
        Assert.Equal(0.5, AppData.Instance.CumulativeMoney);
        Assert.False(AppData.Instance.isReward);
        Assert.Equal(new[] { "111 签到直接领取", "315 红包签到第1天看广告领取" }, SDKTool._instan.sent);
        Assert.Equal(1, AppData.Instance._GetADTimes);
        Click("CloseBtn");
        Driver.Wait(0.6f);
        // After the close and 0.6 simulated seconds, isOpen is false again. On reopening, OkBtn
        // shows in place of GetBtn.
        Assert.False(AppData.Instance.isOpen);
        Click("RewardBtn");
        Assert.True(Reward.OkBtn.activeSelf);
        Assert.False(Reward.GetBtn.activeSelf);
    }

    [Fact]
    public void SignIn_ClosedAdsSaveNoClaim()
    {
        // With Driver.Ads(false), neither WatchGet nor GetMoney records a claim. RewardDlg stays
        // the only open dialog until GetMoney closes it, getReward stays 0 and nothing is logged,
        // so GetBtn is offered again.
        ToMerge();
        Click("RewardBtn");
        Driver.Ads(false);
        Assert.True(MergeLayer._instance.rewardTip.activeSelf);
        Click("WatchGet");
        Assert.False(MergeLayer._instance.rewardTip.activeSelf);
        Assert.Equal(new[] { "RewardDlg" }, Driver.OpenDialogs().Select(d => d.name));
        Click("GetMoney");
        Assert.Empty(Driver.OpenDialogs());
        Assert.Equal(0, PlayerPrefs.GetInt("getReward", 0));
        Assert.Empty(SDKTool._instan.sent);
        Click("RewardBtn");
        Assert.True(Reward.GetBtn.activeSelf);
    }

    /// <summary>
    /// Shows OpenBoxDlg and leaves exactly one of the four reward icons active, the one the
    /// selector returns, with addNum as the amount. The tests show GetBtn pays whichever kind is
    /// active.
    /// </summary>
    static void Box(Func<OpenBoxDlg, GameObject> shown, int num)
    {
        UIMgr.Instance.ShowDlg<OpenBoxDlg>();
        var box = OpenBoxDlg._instance;
        foreach (GameObject g in new[] { box.Diamond, box.Coin, box.Xin, box.R_prop }) g.SetActive(g == shown(box));
        box.addNum = num;
    }

    [Fact]
    public void OpenBox_ClaimPaysTheRewardShown()
    {
        ToMerge();
        Box(b => b.Coin, 25);
        Click("GetBtn");
        Assert.Empty(Driver.OpenDialogs());
        Driver.Wait(2);
        // The third argument is the number of decimal places used to compare the doubles.
        Assert.Equal(25, UserData._instance.CoinNum, 9);
        Box(b => b.Xin, 3);
        Click("GetBtn");
        Driver.Wait(2);
        Assert.Equal(3, AppData.Instance._xinNum, 9);
        Box(b => b.Diamond, 5);
        Click("GetBtn");
        Driver.Wait(2);
        Assert.Equal(5, AppData.Instance.DiamondNum, 9);
        Click("CheckBtn");
        Click("R_propBtn");
        Assert.Contains("OpenBoxDlg/RewardT: 无敌大招1", Driver.Texts(OpenBoxDlg._instance));
        Click("GetBtn");
        Driver.Wait(2);
        Assert.Equal(1, AppData.Instance.R_propNum);
        Assert.Equal("1", OpenBoxDlg._instance.propNum.text);
        Assert.Equal(5, AppData.Instance.DiamondNum, 9);
    }

    [Fact]
    public void People_UnlockAfterAdThenChooseAndSwitchTabs()
    {
        ToMerge();
        Click("CheckBtn");
        Click("PeopleBtn");
        var dlg = Find<PeopleDlg>();
        Assert.True(dlg.PeopleInfo.activeSelf);
        Assert.False(dlg.AnimaInfo.activeSelf);
        Assert.Equal(5, dlg.peopleList.Count);
        Assert.True(dlg.peopleList[1].islock.activeSelf);
        Click("itemBtn", 1);
        Driver.Wait(0.6f);
        Assert.Equal(1, AppData.Instance.peopleLock[1]);
        Assert.Equal(1, AppData.Instance.peopleIndex);
        Assert.False(dlg.peopleList[1].islock.activeSelf);
        Assert.True(dlg.peopleList[1].seleck.activeSelf);
        Assert.Same(GameInfo.Instance.textureList[1], GameInfo.Instance.peopleMat.mainTexture);
        Assert.Contains("306 角色1广告解锁", SDKTool._instan.sent);
        Click("itemBtn", 0);
        Assert.Equal(0, AppData.Instance.peopleIndex);
        Assert.True(dlg.peopleList[0].seleck.activeSelf);
        Assert.False(dlg.peopleList[1].seleck.activeSelf);
        // The dance tab hides PeopleInfo but keeps peopleBg shown.
        Click("AnimaBtn");
        Assert.False(dlg.PeopleInfo.activeSelf);
        Assert.True(dlg.AnimaInfo.activeSelf);
        Assert.True(dlg.peopleBg.activeSelf);
        Click("ClosePeopleBtn");
        Assert.False(dlg.gameObject.activeSelf);
    }

    [Fact]
    public void People_DanceUnlocksAfterAdAndClosedAdKeepsTheLock()
    {
        ToMerge();
        // 1234 diamonds show as "1.23K": thousands with two decimals.
        AppData.Instance.DiamondNum = 1234;
        Click("CheckBtn");
        Click("PeopleBtn");
        var dlg = Find<PeopleDlg>();
        Assert.Equal("1.23K", dlg.diamond.text);
        Click("AnimaBtn");
        Click("itemBtn", 3);
        Driver.Wait(0.6f);
        Assert.Equal(1, AppData.Instance.animaLock[3]);
        Assert.Equal(3, AppData.Instance.animaIndex);
        // Person 0 with dance index 3 plays "People0Dance4", so the clip number is the dance index
        // plus one.
        Assert.True(dlg.showPeopleAnima.IsPlaying("People0Dance4"));
        Assert.Contains("313 舞蹈3广告解锁", SDKTool._instan.sent);
        Click("itemBtn", 0);
        Assert.Equal(0, AppData.Instance.animaIndex);
        Click("PeopleBtn");
        // With ads off, person 2 and dance 1 stay locked, their buttons stay enabled for another
        // try, and the selection stays at 0. Once ads are on, the same click unlocks dance 1.
        Driver.Ads(false);
        Click("itemBtn", 2);
        Driver.Wait(0.6f);
        Assert.Equal(0, AppData.Instance.peopleLock[2]);
        Assert.True(dlg.peopleList[2].islock.activeSelf);
        Assert.True(dlg.peopleList[2].itemBtn.enabled);
        Assert.Equal(0, AppData.Instance.peopleIndex);
        Click("AnimaBtn");
        Click("itemBtn", 1);
        Assert.True(dlg.animaList[1].islock.activeSelf && dlg.animaList[1].itemBtn.enabled);
        Driver.Ads(true);
        Click("itemBtn", 1);
        Driver.Wait(0.6f);
        Assert.Equal(1, AppData.Instance.animaLock[1]);
    }

    [Fact]
    public void Hongbao_ShowsBalanceTabsTipAndClosesAfterItsAnimation()
    {
        // The balance shows as "￥" plus AllMoney. The first tab starts on with open_S, and
        // switching with Driver.Toggle swaps which toggle carries open_S and close_S.
        ToMerge();
        AppData.Instance.AllMoney = 2.5;
        Click("CheckBtn");
        Click("HongbaoBtn");
        var dlg = Find<HongbaoDlg>();
        Assert.Equal("￥2.5", dlg.myMoney.text);
        Assert.True(dlg.toggles[0].isOn);
        Assert.Same(dlg.open_S, dlg.toggles[0].GetComponent<Image>().sprite);
        Assert.Same(dlg.close_S, dlg.toggles[1].GetComponent<Image>().sprite);
        Assert.True(Driver.Toggle("toggles1"));
        Assert.False(dlg.toggles[0].isOn);
        Assert.Same(dlg.close_S, dlg.toggles[0].GetComponent<Image>().sprite);
        Assert.Same(dlg.open_S, dlg.toggles[1].GetComponent<Image>().sprite);
        Click("GetBtn");
        Assert.True(dlg.GetTip.activeSelf);
        Assert.Equal("￥2.5", dlg.Money.text);
        Click("YesBtn");
        Assert.False(dlg.GetTip.activeSelf);
        // The dialog is still active 0.3 seconds after CloseBtn and gone by 0.6, so the close runs
        // over time, not at once.
        Click("CloseBtn");
        Driver.Wait(0.3f);
        Assert.True(dlg.gameObject.activeSelf);
        Driver.Wait(0.3f);
        Assert.False(dlg.gameObject.activeSelf);
    }

    [Fact]
    public void RedPackets_OffShowsNeitherDialog()
    {
        ToMerge();
        // With hbCheck "1", neither red-packet dialog is still open after one frame, myMoney stays
        // empty and the pending rewardMoney of 5 is not added to AllMoney.
        AppData.Instance.hbCheck = "1";
        AppData.Instance.isReward = true;
        AppData.Instance.rewardMoney = 5;
        UIMgr.Instance.ShowDlg<HongbaoDlg>();
        UIMgr.Instance.ShowDlg<ShowHongbaoDlg>();
        Driver.Frame();
        Assert.Empty(Driver.OpenDialogs());
        Assert.Equal("", Find<HongbaoDlg>().myMoney.text);
        Assert.Equal(0, AppData.Instance.AllMoney);
    }

    [Fact]
    public void Cash_ResultPacketOpensAfterAnAdAndLogsOnce()
    {
        // In endless mode, the result layer opens the cash packet on Show1 within one frame.
        // OpenBtn moves it to Show2 with 0.2 added, the merge screen's balance updates, and
        // isPassHongbao is cleared.
        ToMerge();
        GameInfo.Instance._gameMode = GameMode.EndlessGame;
        UIMgr.Instance.ShowLayer<ResultLayer>();
        Driver.Frame();
        var dlg = ShowHongbaoDlg._instance;
        Assert.True(dlg.Show1.activeSelf);
        Click("OpenBtn");
        Assert.False(dlg.Show1.activeSelf);
        Assert.True(dlg.Show2.activeSelf);
        Assert.Equal("0.2", dlg.currentMoney.text);
        Assert.Equal("0.2元", dlg.allMoney.text);
        Assert.Equal("0.2元", MergeLayer._instance.myMoney.text);
        Assert.False(AppData.Instance.isPassHongbao);
        // This overload passes when exactly one entry equals the text; other entries may also be
        // present.
        Assert.Single(SDKTool._instan.sent, "324 通关成功红包领取次数");
        Click("GetBtn");
        Assert.True(Find<HongbaoDlg>().gameObject.activeSelf);
    }

    /// <summary>
    /// Clears AllMoney first, so the value returned is what one OpenBtn click paid from the given
    /// CumulativeMoney; isAD selects the branch.
    /// </summary>
    static double Open(double cumulative, bool isAD)
    {
        AppData.Instance.CumulativeMoney = cumulative;
        AppData.Instance.AllMoney = 0;
        AppData.Instance.isAD = isAD;
        UIMgr.Instance.ShowDlg<ShowHongbaoDlg>();
        Click("OpenBtn");
        return AppData.Instance.AllMoney;
    }

    [Fact]
    public void Cash_OpenPaysOneWithoutAdElseTwoPercentOfWhatRemainsBelowTen()
    {
        // With all four packet flags set, the four events must appear in this order. A packet
        // opened without an ad pays 1 and leaves CumulativeMoney at 0.
        ToMerge();
        AppData.Instance.isPassHongbao = AppData.Instance.isFailHongbao = AppData.Instance.isJiesuoHongbao = AppData.Instance.isMergeHongbao = true;
        Assert.Equal(1, Open(0, false));
        Assert.Equal("1.0", ShowHongbaoDlg._instance.currentMoney.text);
        Assert.Equal(0, AppData.Instance.CumulativeMoney);
        // With an ad, the packet pays 2% of what remains below ten: at 4, 0.02 × (10 − 4) = 0.12,
        // and the cumulative total becomes 4.12. At 10 nothing remains, yet 0.01 is paid.
        Assert.Equal(0.12, Open(4, true));
        Assert.Equal(4.12, AppData.Instance.CumulativeMoney, 9);
        Assert.Equal(0.01, Open(10, true));
        Assert.Equal("0.01", ShowHongbaoDlg._instance.currentMoney.text);
        Assert.Equal(new[] { "324 通关成功红包领取次数", "326 通关失败连续两次红包领取次数", "328 解锁新球红包领取次数", "330 购买球、合成球每累计20次红包领取次数" },
            SDKTool._instan.sent);
        Driver.Ads(false);
        // When the ad fails, nothing is paid, the packet stays on Show1 and CumulativeMoney keeps
        // its 4.
        Assert.Equal(0, Open(4, true));
        Assert.True(ShowHongbaoDlg._instance.Show1.activeSelf);
        Assert.False(ShowHongbaoDlg._instance.Show2.activeSelf);
        Assert.Equal(4, AppData.Instance.CumulativeMoney);
    }

    /// <summary>
    /// Sends Console.Error to a buffer while act runs and restores it in finally, even when act
    /// throws. It then counts "ShowAd Interstitial" in the buffer: n occurrences split the text
    /// into n + 1 pieces, so two give 2.
    /// </summary>
    static int Interstitials(Action act)
    {
        TextWriter err = Console.Error;
        var log = new StringWriter();
        Console.SetError(log);
        try { act(); }
        finally { Console.SetError(err); }
        return log.ToString().Split("ShowAd Interstitial").Length - 1;
    }

    [Fact]
    public void Cash_CloseShowsInterstitialOnlyWhenNeitherOpenedNorFlagged()
    {
        // An interstitial shows on close only when the packet was neither opened nor flagged by
        // isOpen. Closing also clears isOpen.
        ToMerge();
        UIMgr.Instance.ShowDlg<ShowHongbaoDlg>();
        var dlg = ShowHongbaoDlg._instance;
        Click("TipBtn");
        Assert.True(dlg.TipUI.activeSelf);
        Assert.Equal(1, Interstitials(() => Click("CloseBtn")));
        Driver.Wait(0.3f);
        Assert.True(dlg.gameObject.activeSelf);
        Driver.Wait(0.3f);
        Assert.False(dlg.gameObject.activeSelf);
        AppData.Instance.isOpen = true;
        UIMgr.Instance.ShowDlg<ShowHongbaoDlg>();
        Assert.Equal(0, Interstitials(() => Click("CloseBtn")));
        Assert.False(AppData.Instance.isOpen);
        // This waits out the 0.6 seconds the close takes, as measured above, before the dialog is
        // shown again.
        Driver.Wait(0.6f);
        UIMgr.Instance.ShowDlg<ShowHongbaoDlg>();
        Click("OpenBtn");
        Assert.Equal(0, Interstitials(() => Click("CloseBtn")));
    }

    [Fact]
    public void Rank_OpensAndCloses()
    {
        // Showing RankDlg makes it the single open dialog and sets IsShowDlg; CloseBtn clears
        // both.
        ToMerge();
        UIMgr.Instance.ShowDlg<RankDlg>();
        Assert.IsType<RankDlg>(Assert.Single(Driver.OpenDialogs()));
        Assert.True(UIMgr.Instance.IsShowDlg());
        Click("CloseBtn");
        Assert.Empty(Driver.OpenDialogs());
        Assert.False(UIMgr.Instance.IsShowDlg());
    }
}
