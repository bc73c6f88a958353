/*
 * Shows a seven-slot daily sign-in track and hands out one reward per login day. OnEnable reads
 * the saved login count and claim state from GameData, advances the count when UserData reports a
 * new login day, and paints each slot as claimed, current or not yet reached. The player then
 * claims through GetReward (diamonds at once), WatchGet (diamonds after a video ad) or GetMoney (a
 * cash amount after a video ad, paid by GetWay). Each claim path saves getReward, so a reopened
 * dialog keeps GetBtn hidden until the next login day. The slot index currentNum is set only in
 * OnEnable, so it must run before any claim method.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Dialog component; the claim methods index the slot lists with currentNum, which only OnEnable
/// assigns.
/// </summary>
public class RewardDlg : BaseDlg
{
    /// <summary>
    /// Set in Awake, so if more than one RewardDlg wakes, it points at the last one.
    /// </summary>
    public static RewardDlg _Instance;
    /// <summary>
    /// Shown only while today's slot is unclaimed; OnEnable's claimed branch and every successful
    /// claim path hide it.
    /// </summary>
    public GameObject GetBtn; //领取激励视频按钮

    /// <summary>
    /// Parallel lists with one entry per slot: claimed marker, today marker and not-reached marker.
    /// Loops run to yiling.Count and index current and notyet with the same i, so both must be at
    /// least as long as yiling.
    /// </summary>
    public List<GameObject> yiling;
    public List<GameObject> current;
    public List<GameObject> notyet;

    /// <summary>
    /// Holds a string from UserData that OnEnable later uses as the GameData key under which
    /// today's date is written; nothing here compares it.
    /// </summary>
    private string lastLogIn;
    /// <summary>
    /// Persisted count of login days under the key logInNum. It only grows, by one per new day, and
    /// is never reset here, so the seven-slot track repeats through the modulo.
    /// </summary>
    private int _logInNum;
    /// <summary>
    /// Zero-based slot for today, from (_logInNum - 1) % 7. It is -1 when _logInNum is 0, because
    /// C# keeps the sign of the dividend.
    /// </summary>
    private int currentNum;
    /// <summary>
    /// Saved under the key getReward. OnEnable resets it to 0 only on a new login day, and any
    /// non-zero value keeps GetBtn hidden.
    /// </summary>
    private int getReward;//0：未领取；1：直接领取；2：看激励视频领取  是否领取
    /// <summary>
    /// True when the last OnEnable found a new login day; public for other code, since nothing in
    /// this class reads it back.
    /// </summary>
    public bool firstDay;
    [Header("不能领取按钮")]
    public GameObject OkBtn;
    /// <summary>
    /// Unity calls Awake before the first OnEnable, so _Instance is set before any slot painting or
    /// claim.
    /// </summary>
    private void Awake()
    {
        _Instance = this;
    }

    /// <summary>
    /// Runs every time the dialog is shown, so the login check, the stored counters and the slot
    /// painting are redone on each open, not once.
    /// </summary>
    private void OnEnable()
    {
        // Hidden first and then shown only if the flag is already true, so its state always
        // follows adRewardYes at open time.
        OkBtn.SetActive(false);
        if (AppData.Instance.adRewardYes)
        {
            OkBtn.SetActive(true);
        }

       
        lastLogIn = UserData._instance.lastLogIn;
        // Defaults to 0 when nothing is saved yet, which the same-day branch treats as unclaimed.
        getReward = GameData._instance.GetInt("getReward",0) ;

        // Starts hidden; only the unclaimed paths below turn it back on.
        GetBtn.SetActive(false);
        _logInNum = GameData._instance.GetInt("logInNum", 0);
        // Uses the count as saved, before any increment. For example, a saved 9 gives (9 - 1) % 7
        // = 1, the second slot.
        currentNum = (_logInNum - 1) % 7;
        for (int i = 0; i < yiling.Count; i++)
        {
            // Slots up to and including currentNum show as claimed; with currentNum at -1 every
            // slot shows as not yet reached.
            if (i <= currentNum )
            {
                yiling[i].SetActive(true);
                current[i].SetActive(false);
                notyet[i].SetActive(false);
            }
            else
            {
                yiling[i].SetActive(false);
                current[i].SetActive(false);
                notyet[i].SetActive(true);
            }
        }
        // CheckLastLogIn returning 1 is taken as the first open on a new day; any other value
        // keeps the saved count and claim state.
        if (UserData._instance.CheckLastLogIn() == 1)//首次登陆
        {
            firstDay = true;
            // Yesterday's claim is cleared both in memory and in storage, so a claim made on an
            // earlier day does not block today's slot.
            getReward = 0;
            GameData._instance.SetInt("getReward", 0);
            // Incremented and saved before currentNum is recomputed, so a count of 0 becomes 1 and
            // lands on slot 0.
            _logInNum += 1;
            GameData._instance.SetInt("logInNum", _logInNum);


            // Writes today's date, formatted yyyy-MM-dd with the dashes stripped, under the key
            // held in lastLogIn.
            GameData._instance.SetString(lastLogIn, DateTime.Now.ToString("yyyy-MM-dd").Replace("-", string.Empty));
            // Example: a count of 7 gives slot 6, the last day; 8 wraps to (8 - 1) % 7 = 0,
            // restarting at day 1.
            currentNum = (_logInNum - 1) % 7;

            // Slots before today show as claimed, today's slot as current and later ones as not
            // yet reached. Today's slot is not marked claimed here.
            for (int i = 0; i < yiling.Count; i++)
            {
                if (i < currentNum)
                {

                    yiling[i].SetActive(true);
                    current[i].SetActive(false);
                    notyet[i].SetActive(false);
                }
                else if (i == currentNum)
                {
                    yiling[i].SetActive(false);
                    current[i].SetActive(true);
                    notyet[i].SetActive(false);
                }
                else
                {
                    yiling[i].SetActive(false);
                    current[i].SetActive(false);
                    notyet[i].SetActive(true);
                }
            }
            // Always offered on a new day, because getReward was just reset to 0.
            GetBtn.SetActive(true);
        }
        else
        {
            // Same day as the last recorded login: the saved count is kept, and only getReward
            // decides whether GetBtn appears.
            firstDay = false;
            // 0 means today's slot is still unclaimed, so the layout matches the new-day case and
            // GetBtn is offered again.
            if (getReward==0)
            {
                currentNum = (_logInNum - 1) % 7;
                for (int i = 0; i < yiling.Count; i++)
                {
                    if (i < currentNum)
                    {

                        yiling[i].SetActive(true);
                        current[i].SetActive(false);
                        notyet[i].SetActive(false);
                    }
                    else if (i == currentNum)
                    {
                        yiling[i].SetActive(false);
                        current[i].SetActive(true);
                        notyet[i].SetActive(false);
                    }
                    else
                    {
                        yiling[i].SetActive(false);
                        current[i].SetActive(false);
                        notyet[i].SetActive(true);
                    }
                }
                GetBtn.SetActive(true);
            }
            else
            {
                // Already claimed today. Today's slot still shows as current rather than claimed,
                // and GetBtn stays hidden, so the next claim comes only on a new login day.
                currentNum = (_logInNum - 1) % 7;
                for (int i = 0; i < yiling.Count; i++)
                {
                    if (i < currentNum)
                    {

                        yiling[i].SetActive(true);
                        current[i].SetActive(false);
                        notyet[i].SetActive(false);
                    }
                    else if (i == currentNum)
                    {
                        yiling[i].SetActive(false);
                        current[i].SetActive(true);
                        notyet[i].SetActive(false);
                    }
                    else
                    {
                        yiling[i].SetActive(false);
                        current[i].SetActive(false);
                        notyet[i].SetActive(true);
                    }
                }
                GetBtn.SetActive(false);
            }
            
        }

    }

    /// <summary>
    /// Direct claim without an ad. It saves the claim, marks today's slot as claimed and opens
    /// OpenBoxDlg set up for the day's diamond amount. currentNum must be 0 or more here, because
    /// List indexing throws on -1. That holds after any OnEnable that saw at least one login day.
    /// </summary>
    public void GetReward()
    {
        MergeLayer._instance.CloseSliderBarUI();
       

      
        // Sends event 111 with a fixed label. GetWay and WatchGet send the same id and label, so
        // this event alone does not tell the three claim paths apart.
        SDKTool._instan.UMStatistics(111, "签到直接领取");


        // Saved before the reward dialog opens, so the stored state already says claimed while
        // OpenBoxDlg is showing.
        getReward = 1;
        GameData._instance.SetInt("getReward", getReward);

        // Flips only today's slot to claimed; the other slots keep the state OnEnable painted.
        yiling[currentNum].SetActive(true);
        current[currentNum].SetActive(false);
        notyet[currentNum].SetActive(false);

        // Switches on the slot, day 1 to 7 of the track. The diamond amounts for days 1 to 7 are
        // 10, 20, 30, 30, 40, 50 and 50.
        switch (currentNum + 1)
        {
            // Every case sets the same layout: isReward and isThreeShow on, Diamond as the only
            // reward icon shown and every OtherObj entry shown. Only addNum and the RewardT text
            // change with the day.
            case 1:
                //获得钻石10
                MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                // ShowDlg runs first, and the writes then go through the static
                // OpenBoxDlg._instance, so that reference must be assigned by the time ShowDlg
                // returns.
                OpenBoxDlg._instance.isReward = true;
                // getButtonShow gets the same fixed label in every case.
                OpenBoxDlg._instance.getButtonShow.text = "不差钱";
                OpenBoxDlg._instance.addNum = 10;
                OpenBoxDlg._instance.RewardT.text = "钻石10";
                OpenBoxDlg._instance.isThreeShow = true;
                OpenBoxDlg._instance.Skin.SetActive(false);
                OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                OpenBoxDlg._instance.Ball.SetActive(false);
                OpenBoxDlg._instance.Coin.SetActive(false);
                OpenBoxDlg._instance.Diamond.SetActive(true);
                OpenBoxDlg._instance.Xin.SetActive(false);
                OpenBoxDlg._instance.R_prop.SetActive(false);
                OpenBoxDlg._instance.R_obj.SetActive(false);
                // If OtherObj is empty the loop does nothing; no entry is hidden here.
                foreach (GameObject item in OpenBoxDlg._instance.OtherObj)
                {
                    item.SetActive(true);
                }
                break;
            case 2:
                //获得钻石20
                MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                OpenBoxDlg._instance.isReward = true;
                OpenBoxDlg._instance.getButtonShow.text = "不差钱";
                // addNum and the RewardT text are set separately, so they must be changed together
                // to keep the shown amount equal to the granted one.
                OpenBoxDlg._instance.addNum = 20;
                OpenBoxDlg._instance.RewardT.text = "钻石20";
                OpenBoxDlg._instance.isThreeShow = true;
                OpenBoxDlg._instance.Skin.SetActive(false);
                OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                OpenBoxDlg._instance.Ball.SetActive(false);
                OpenBoxDlg._instance.Coin.SetActive(false);
                OpenBoxDlg._instance.Diamond.SetActive(true);
                OpenBoxDlg._instance.Xin.SetActive(false);
                OpenBoxDlg._instance.R_prop.SetActive(false);
                OpenBoxDlg._instance.R_obj.SetActive(false);
                foreach (GameObject item in OpenBoxDlg._instance.OtherObj)
                {
                    item.SetActive(true);
                }
                break;
            case 3:
                //获得钻石30
                MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                OpenBoxDlg._instance.isReward = true;
                OpenBoxDlg._instance.getButtonShow.text = "不差钱";
                OpenBoxDlg._instance.addNum = 30;
                OpenBoxDlg._instance.RewardT.text = "钻石30";
                OpenBoxDlg._instance.isThreeShow = true;
                OpenBoxDlg._instance.Skin.SetActive(false);
                OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                OpenBoxDlg._instance.Ball.SetActive(false);
                OpenBoxDlg._instance.Coin.SetActive(false);
                OpenBoxDlg._instance.Diamond.SetActive(true);
                OpenBoxDlg._instance.Xin.SetActive(false);
                OpenBoxDlg._instance.R_prop.SetActive(false);
                OpenBoxDlg._instance.R_obj.SetActive(false);
                foreach (GameObject item in OpenBoxDlg._instance.OtherObj)
                {
                    item.SetActive(true);
                }
                break;
            case 4:
                //获得钻石30
                MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                OpenBoxDlg._instance.isReward = true;
                OpenBoxDlg._instance.getButtonShow.text = "不差钱";
                // Days 3 and 4 grant the same 30.
                OpenBoxDlg._instance.addNum = 30;
                OpenBoxDlg._instance.RewardT.text = "钻石30";
                OpenBoxDlg._instance.isThreeShow = true;
                OpenBoxDlg._instance.Skin.SetActive(false);
                OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                OpenBoxDlg._instance.Ball.SetActive(false);
                OpenBoxDlg._instance.Coin.SetActive(false);
                OpenBoxDlg._instance.Diamond.SetActive(true);
                OpenBoxDlg._instance.Xin.SetActive(false);
                OpenBoxDlg._instance.R_prop.SetActive(false);
                OpenBoxDlg._instance.R_obj.SetActive(false);
                foreach (GameObject item in OpenBoxDlg._instance.OtherObj)
                {
                    item.SetActive(true);
                }
                break;
            case 5:
                //获得钻40
                MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                OpenBoxDlg._instance.isReward = true;
                OpenBoxDlg._instance.getButtonShow.text = "不差钱";
                OpenBoxDlg._instance.addNum = 40;
                OpenBoxDlg._instance.RewardT.text = "钻石40";
                OpenBoxDlg._instance.isThreeShow = true;
                OpenBoxDlg._instance.Skin.SetActive(false);
                OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                OpenBoxDlg._instance.Ball.SetActive(false);
                OpenBoxDlg._instance.Coin.SetActive(false);
                OpenBoxDlg._instance.Diamond.SetActive(true);
                OpenBoxDlg._instance.Xin.SetActive(false);
                OpenBoxDlg._instance.R_prop.SetActive(false);
                OpenBoxDlg._instance.R_obj.SetActive(false);
                foreach (GameObject item in OpenBoxDlg._instance.OtherObj)
                {
                    item.SetActive(true);
                }
                break;
            case 6:
                //获得钻石50
                MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                OpenBoxDlg._instance.isReward = true;
                OpenBoxDlg._instance.getButtonShow.text = "不差钱";
                OpenBoxDlg._instance.addNum = 50;
                OpenBoxDlg._instance.RewardT.text = "钻石50";
                OpenBoxDlg._instance.isThreeShow = true;
                OpenBoxDlg._instance.Skin.SetActive(false);
                OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                OpenBoxDlg._instance.Ball.SetActive(false);
                OpenBoxDlg._instance.Coin.SetActive(false);
                OpenBoxDlg._instance.Diamond.SetActive(true);
                OpenBoxDlg._instance.Xin.SetActive(false);
                OpenBoxDlg._instance.R_prop.SetActive(false);
                OpenBoxDlg._instance.R_obj.SetActive(false);
                foreach (GameObject item in OpenBoxDlg._instance.OtherObj)
                {
                    item.SetActive(true);
                }
                break;
            case 7:
                //获得钻石50
                MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                OpenBoxDlg._instance.isReward = true;
                OpenBoxDlg._instance.getButtonShow.text = "不差钱";
                OpenBoxDlg._instance.addNum = 50;
                OpenBoxDlg._instance.RewardT.text = "钻石50";
                OpenBoxDlg._instance.isThreeShow = true;
                OpenBoxDlg._instance.Skin.SetActive(false);
                OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                OpenBoxDlg._instance.Ball.SetActive(false);
                OpenBoxDlg._instance.Coin.SetActive(false);
                OpenBoxDlg._instance.Diamond.SetActive(true);
                OpenBoxDlg._instance.Xin.SetActive(false);
                OpenBoxDlg._instance.R_prop.SetActive(false);
                OpenBoxDlg._instance.R_obj.SetActive(false);
                foreach (GameObject item in OpenBoxDlg._instance.OtherObj)
                {
                    item.SetActive(true);
                }
                break;
            // Reached only for a day number outside 1 to 7. The modulo by 7 never gives one for a
            // count of 1 or more. In that case no dialog opens, but the claim is still saved.
            default:
                break;
        }
        
        // Hides GetBtn and then the whole dialog; the next open runs OnEnable again and repaints
        // from the saved state.
        GetBtn.SetActive(false);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Plays a video ad and pays the cash reward through GetWay, but only from the success
    /// callback. The failure callback closes the slider bar and hides the dialog without saving
    /// getReward, so today's slot can still be claimed on the next open.
    /// </summary>
    public void GetMoney()//看激励视频
    {
        // The ad type is passed as the name of AdType.Video, and the placement string differs from
        // the one WatchGet uses.
        SDKTool._instan.ShowAd(AdType.Video.ToString(), "YOUR_SIGNIN_MONEY_AD_PLACEMENT_ID", () =>
        {
            //成功;
            GetWay();

        }, () =>
        {
            //失败  
            MergeLayer._instance.CloseSliderBarUI();
            // On the next open OnEnable runs again, and since getReward is unchanged, GetBtn comes
            // back.
            gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Success path of GetMoney. It counts the ad view, saves the claim, marks today's slot and
    /// opens ShowHongbaoDlg with the day's amount placed in AppData.
    /// </summary>
    private void GetWay()
    {
        // Sets the flag OnEnable reads to show OkBtn, so from then on every open of this dialog
        // shows it; nothing in this class clears it.
        AppData.Instance.adRewardYes = true;
        AppData.Instance.getADTimes_5++;
        // The refreshes run after getADTimes_5 is raised but before _GetADTimes is, so anything
        // they read from _GetADTimes is still the old value.
        MergeLayer._instance.RefreshDailyMaskNum();
        MergeLayer._instance.RefreshAchieveNum();
        AppData.Instance._GetADTimes++;

        MergeLayer._instance.CloseSliderBarUI();



        // Same event id and label as GetReward, sent before the per-day event in the switch below.
        SDKTool._instan.UMStatistics(111, "签到直接领取");


        // Saved before the reward dialog opens, as in GetReward.
        getReward = 1;
        GameData._instance.SetInt("getReward", getReward);

        yiling[currentNum].SetActive(true);
        current[currentNum].SetActive(false);
        notyet[currentNum].SetActive(false);

        // The cash amounts for days 1 to 7 of the track are 0.5, 1.0, 1.0, 0.5, 0.5, 0.5 and 5.0.
        switch (currentNum + 1)
        {
            // Each case sends its own event id, 314 plus the day number (315 for day 1 up to 321
            // for day 7). It then sets isReward, rewardMoney and isOpen on AppData before opening
            // ShowHongbaoDlg, which gets no amount argument here, so AppData is the only way the
            // amount is passed.
            case 1:
                //0.5
                SDKTool._instan.UMStatistics(315, "红包签到第1天看广告领取");
                AppData.Instance.isReward = true;
                AppData.Instance.rewardMoney = 0.5;
                AppData.Instance.isOpen = true;
                MonoSingleton<UIMgr>.Instance.ShowDlg<ShowHongbaoDlg>();
                break;
            case 2:
                //1
                SDKTool._instan.UMStatistics(316, "红包签到第2天看广告领取");
                AppData.Instance.isReward = true;
                // rewardMoney is a double; days 2 and 3 both use 1.0.
                AppData.Instance.rewardMoney = 1.0;
                AppData.Instance.isOpen = true;
                MonoSingleton<UIMgr>.Instance.ShowDlg<ShowHongbaoDlg>();
                break;
            case 3:
                SDKTool._instan.UMStatistics(317, "红包签到第3天看广告领取");
                AppData.Instance.isReward = true;
                AppData.Instance.rewardMoney = 1.0;
                AppData.Instance.isOpen = true;
                MonoSingleton<UIMgr>.Instance.ShowDlg<ShowHongbaoDlg>();
                break;
            case 4:
                SDKTool._instan.UMStatistics(318, "红包签到第4天看广告领取");
                AppData.Instance.isReward = true;
                AppData.Instance.rewardMoney = 0.5;
                AppData.Instance.isOpen = true;
                MonoSingleton<UIMgr>.Instance.ShowDlg<ShowHongbaoDlg>();
                break;
            case 5:
                SDKTool._instan.UMStatistics(319, "红包签到第5天看广告领取");
                AppData.Instance.isReward = true;
                AppData.Instance.rewardMoney = 0.5;
                AppData.Instance.isOpen = true;
                MonoSingleton<UIMgr>.Instance.ShowDlg<ShowHongbaoDlg>();
                break;
            case 6:
                SDKTool._instan.UMStatistics(320, "红包签到第6天看广告领取");
                AppData.Instance.isReward = true;
                AppData.Instance.rewardMoney = 0.5;
                AppData.Instance.isOpen = true;
                MonoSingleton<UIMgr>.Instance.ShowDlg<ShowHongbaoDlg>();
                break;
            case 7:
                SDKTool._instan.UMStatistics(321, "红包签到第7天看广告领取");
                AppData.Instance.isReward = true;
                // Day 7 pays ten times the day 1 amount, 5.0 against 0.5.
                AppData.Instance.rewardMoney = 5.0;
                AppData.Instance.isOpen = true;
                MonoSingleton<UIMgr>.Instance.ShowDlg<ShowHongbaoDlg>();
                break;
            // As in GetReward, this is not reached for a count of 1 or more; no dialog opens, and
            // isReward is still cleared below.
            default:
                break;
        }
        // Cleared right after ShowDlg returns, so isReward is true only while ShowDlg runs.
        // rewardMoney and isOpen stay set.
        AppData.Instance.isReward = false;

        GetBtn.SetActive(false);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Ad-backed diamond claim. The claim and the diamond dialog happen only inside the success
    /// callback. No failure callback is passed, so nothing in this class reacts to a failed ad, and
    /// getReward stays as it was.
    /// </summary>
    public void WatchGet()//查看广告直接获取
    {
        SDKTool._instan.ShowAd(AdType.Video.ToString(), "YOUR_SIGNIN_WATCH_AD_PLACEMENT_ID", () =>
        {
            //成功;

            AppData.Instance.adRewardYes = true;
            // Same ad bookkeeping as GetWay, in the same order, so the refreshes again see the
            // raised getADTimes_5 but the old _GetADTimes.
            AppData.Instance.getADTimes_5++;
            MergeLayer._instance.RefreshDailyMaskNum();
            MergeLayer._instance.RefreshAchieveNum();
            AppData.Instance._GetADTimes++;
            MergeLayer._instance.CloseSliderBarUI();


            SDKTool._instan.UMStatistics(111, "签到直接领取");


            // Stores 2. This is the only place in the class that writes that value.
            getReward = 2;
            GameData._instance.SetInt("getReward", getReward);

            yiling[currentNum].SetActive(true);
            current[currentNum].SetActive(false);
            notyet[currentNum].SetActive(false);

            // The same diamond amounts and dialog layout as in GetReward for days 1 to 7.
            switch (currentNum + 1)
            {
                // The cases match GetReward case for case, so an amount change must be made in
                // both switches.
                case 1:
                    //获得钻石10
                    MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                    OpenBoxDlg._instance.isReward = true;
                    OpenBoxDlg._instance.getButtonShow.text = "不差钱";
                    OpenBoxDlg._instance.addNum = 10;
                    OpenBoxDlg._instance.RewardT.text = "钻石10";
                    OpenBoxDlg._instance.isThreeShow = true;
                    OpenBoxDlg._instance.Skin.SetActive(false);
                    OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                    OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                    OpenBoxDlg._instance.Ball.SetActive(false);
                    OpenBoxDlg._instance.Coin.SetActive(false);
                    OpenBoxDlg._instance.Diamond.SetActive(true);
                    OpenBoxDlg._instance.Xin.SetActive(false);
                    OpenBoxDlg._instance.R_prop.SetActive(false);
                    OpenBoxDlg._instance.R_obj.SetActive(false);
                    foreach (GameObject item in OpenBoxDlg._instance.OtherObj)
                    {
                        item.SetActive(true);
                    }
                    break;
                case 2:
                    //获得钻石20
                    MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                    OpenBoxDlg._instance.isReward = true;
                    OpenBoxDlg._instance.getButtonShow.text = "不差钱";
                    OpenBoxDlg._instance.addNum = 20;
                    OpenBoxDlg._instance.RewardT.text = "钻石20";
                    OpenBoxDlg._instance.isThreeShow = true;
                    OpenBoxDlg._instance.Skin.SetActive(false);
                    OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                    OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                    OpenBoxDlg._instance.Ball.SetActive(false);
                    OpenBoxDlg._instance.Coin.SetActive(false);
                    OpenBoxDlg._instance.Diamond.SetActive(true);
                    OpenBoxDlg._instance.Xin.SetActive(false);
                    OpenBoxDlg._instance.R_prop.SetActive(false);
                    OpenBoxDlg._instance.R_obj.SetActive(false);
                    foreach (GameObject item in OpenBoxDlg._instance.OtherObj)
                    {
                        item.SetActive(true);
                    }
                    break;
                case 3:
                    //获得钻石30
                    MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                    OpenBoxDlg._instance.isReward = true;
                    OpenBoxDlg._instance.getButtonShow.text = "不差钱";
                    OpenBoxDlg._instance.addNum = 30;
                    OpenBoxDlg._instance.RewardT.text = "钻石30";
                    OpenBoxDlg._instance.isThreeShow = true;
                    OpenBoxDlg._instance.Skin.SetActive(false);
                    OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                    OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                    OpenBoxDlg._instance.Ball.SetActive(false);
                    OpenBoxDlg._instance.Coin.SetActive(false);
                    OpenBoxDlg._instance.Diamond.SetActive(true);
                    OpenBoxDlg._instance.Xin.SetActive(false);
                    OpenBoxDlg._instance.R_prop.SetActive(false);
                    OpenBoxDlg._instance.R_obj.SetActive(false);
                    foreach (GameObject item in OpenBoxDlg._instance.OtherObj)
                    {
                        item.SetActive(true);
                    }
                    break;
                case 4:
                    //获得钻石30
                    MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                    OpenBoxDlg._instance.isReward = true;
                    OpenBoxDlg._instance.getButtonShow.text = "不差钱";
                    OpenBoxDlg._instance.addNum = 30;
                    OpenBoxDlg._instance.RewardT.text = "钻石30";
                    OpenBoxDlg._instance.isThreeShow = true;
                    OpenBoxDlg._instance.Skin.SetActive(false);
                    OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                    OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                    OpenBoxDlg._instance.Ball.SetActive(false);
                    OpenBoxDlg._instance.Coin.SetActive(false);
                    OpenBoxDlg._instance.Diamond.SetActive(true);
                    OpenBoxDlg._instance.Xin.SetActive(false);
                    OpenBoxDlg._instance.R_prop.SetActive(false);
                    OpenBoxDlg._instance.R_obj.SetActive(false);
                    foreach (GameObject item in OpenBoxDlg._instance.OtherObj)
                    {
                        item.SetActive(true);
                    }
                    break;
                case 5:
                    //获得钻40
                    MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                    OpenBoxDlg._instance.isReward = true;
                    OpenBoxDlg._instance.getButtonShow.text = "不差钱";
                    OpenBoxDlg._instance.addNum = 40;
                    OpenBoxDlg._instance.RewardT.text = "钻石40";
                    OpenBoxDlg._instance.isThreeShow = true;
                    OpenBoxDlg._instance.Skin.SetActive(false);
                    OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                    OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                    OpenBoxDlg._instance.Ball.SetActive(false);
                    OpenBoxDlg._instance.Coin.SetActive(false);
                    OpenBoxDlg._instance.Diamond.SetActive(true);
                    OpenBoxDlg._instance.Xin.SetActive(false);
                    OpenBoxDlg._instance.R_prop.SetActive(false);
                    OpenBoxDlg._instance.R_obj.SetActive(false);
                    foreach (GameObject item in OpenBoxDlg._instance.OtherObj)
                    {
                        item.SetActive(true);
                    }
                    break;
                case 6:
                    //获得钻石50
                    MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                    OpenBoxDlg._instance.isReward = true;
                    OpenBoxDlg._instance.getButtonShow.text = "不差钱";
                    OpenBoxDlg._instance.addNum = 50;
                    OpenBoxDlg._instance.RewardT.text = "钻石50";
                    OpenBoxDlg._instance.isThreeShow = true;
                    OpenBoxDlg._instance.Skin.SetActive(false);
                    OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                    OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                    OpenBoxDlg._instance.Ball.SetActive(false);
                    OpenBoxDlg._instance.Coin.SetActive(false);
                    OpenBoxDlg._instance.Diamond.SetActive(true);
                    OpenBoxDlg._instance.Xin.SetActive(false);
                    OpenBoxDlg._instance.R_prop.SetActive(false);
                    OpenBoxDlg._instance.R_obj.SetActive(false);
                    foreach (GameObject item in OpenBoxDlg._instance.OtherObj)
                    {
                        item.SetActive(true);
                    }
                    break;
                case 7:
                    //获得钻石50
                    MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                    OpenBoxDlg._instance.isReward = true;
                    OpenBoxDlg._instance.getButtonShow.text = "不差钱";
                    OpenBoxDlg._instance.addNum = 50;
                    OpenBoxDlg._instance.RewardT.text = "钻石50";
                    OpenBoxDlg._instance.isThreeShow = true;
                    OpenBoxDlg._instance.Skin.SetActive(false);
                    OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                    OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                    OpenBoxDlg._instance.Ball.SetActive(false);
                    OpenBoxDlg._instance.Coin.SetActive(false);
                    OpenBoxDlg._instance.Diamond.SetActive(true);
                    OpenBoxDlg._instance.Xin.SetActive(false);
                    OpenBoxDlg._instance.R_prop.SetActive(false);
                    OpenBoxDlg._instance.R_obj.SetActive(false);
                    foreach (GameObject item in OpenBoxDlg._instance.OtherObj)
                    {
                        item.SetActive(true);
                    }
                    break;
                default:
                    break;
            }

            // Inside the callback, so the dialog hides only once the ad succeeds.
            GetBtn.SetActive(false);
            gameObject.SetActive(false);

        }, null);

        // Outside both callbacks, so it runs as soon as ShowAd returns, whatever the ad's outcome.
        MergeLayer._instance.rewardTip.SetActive(false);
    }

    /// <summary>
    /// Hides the dialog without touching getReward or the slot markers, so an unclaimed slot is
    /// offered again the next time the dialog opens on the same day.
    /// </summary>
    public void  Close()
    {
        gameObject.SetActive(false);
    }
 
}
