/*
 * A dialog that shows a cash red-packet reward and adds it to the AppData totals. OnShow hides
 * every panel and then returns early when hbCheck is "1", which skips base.OnShow and the
 * animation; with isReward set it pays the preset rewardMoney straight into the second panel, and
 * otherwise it shows the first panel, waiting to be opened. The OpenBtn branch clears each set
 * source flag and logs a statistic for it, then pays through CheckMoney, either at once or after a
 * video ad succeeds. CheckMoney updates both AppData totals and copies the new total into the
 * merge and check layers when they exist.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using System;
using Enums;

public class ShowHongbaoDlg : BaseDlg
{

    /// <summary>
    /// Set to this instance in Awake, which gives other code static access to the dialog.
    /// </summary>
    public static ShowHongbaoDlg _instance;

    /// <summary>
    /// Reset on each OnShow and set by OpenBtn; CloseBtn skips its interstitial ad when this flag
    /// or AppData.isOpen is true.
    /// </summary>
    [Header("是否点击打开")]
    public bool isOpen = false;


    [Header("第一个界面")]
    public GameObject Show1;
    [Header("第二个界面")]
    public GameObject Show2;


    [Header("攻略")]
    public GameObject TipUI;

    [Header("动画")]
    public Animation anima;

    [Header("当前红包金额")]
    public Text currentMoney;
    [Header("全部金额")]
    public Text allMoney;

    /// <summary>
    /// Reset to zero on each OnShow, then taken from rewardMoney or set by CheckMoney.
    /// </summary>
    [Header("此次领取金额")]
    public double c_money;


    private void Awake()
    {
        _instance = this;
    }

    public override void OnShow(object obj)
    {
        c_money = 0;
        isOpen = false;
        TipUI.SetActive(false);
        Show1.SetActive(false);
        Show2.SetActive(false);
        // With hbCheck "1" the method returns before base.OnShow and the open animation, so all
        // three panels stay hidden.
        if (AppData.Instance.hbCheck == "1")
        {
            return;
        }
        // On the isReward path CumulativeMoney gains the raw amount, while AllMoney is rounded to
        // two decimals, e.g. 3.10 + 0.27 gives 3.37 without floating-point tails.
        if (AppData.Instance.isReward)
        {
            Show2.SetActive(true);

            c_money = AppData.Instance.rewardMoney;
            AppData.Instance.CumulativeMoney += c_money;
            AppData.Instance.AllMoney = Math.Round(AppData.Instance.AllMoney + c_money, 2);

            currentMoney.text = c_money.ToString();
            allMoney.text = AppData.Instance.AllMoney.ToString() + "元";
        }
        else
        {
            Show1.SetActive(true);
        }
        // base.OnShow runs only after a panel has been chosen; the show animation follows it.
        base.OnShow(obj);
        anima.Play("hongbaoOutAnima");
    }

    /// <summary>
    /// Dispatches on the pressed button's GameObject name; any other name only plays the click
    /// sound.
    /// </summary>
    public void OnBtnListener(GameObject btn)
    {
        MonoSingleton<SoundManager>.Instance.Play(SoundId.Btn);
        switch (btn.name)
        {
            case "CloseBtn":
                // The interstitial runs only if nothing was opened during this showing and
                // AppData.isOpen is false; AppData.isOpen is cleared in either case.
                if (!isOpen &&!AppData.Instance.isOpen)
                {
                    //插屏广告。
                    SDKTool._instan.ShowAd(AdType.Interstitial.ToString(), "YOUR_INTERSTITIAL_AD_ID", null, null);
                }
                AppData.Instance.isOpen = false;
                anima.Play("hongbaoBackAnima");
                // The dialog is deactivated only after the back animation finishes, through the
                // GameInfo coroutine.
                StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(anima, "hongbaoBackAnima", () =>
                {
                    gameObject.SetActive(false);
                }));
                break;
            case "TipBtn":
                TipUI.SetActive(true);
                break;
            case "OpenBtn":
                // Each source flag is used once: it is cleared and reported with its own statistic
                // code, so a later open does not count it again.
                if (AppData.Instance.isPassHongbao)
                {
                    AppData.Instance.isPassHongbao = false;
                    SDKTool._instan.UMStatistics(324, "通关成功红包领取次数");
                    Debug.LogError("通关成功红包领取次数");
                }
                if (AppData.Instance.isFailHongbao)
                {
                    AppData.Instance.isFailHongbao = false;
                    SDKTool._instan.UMStatistics(326, "通关失败连续两次红包领取次数");
                    Debug.LogError("通关失败连续两次红包领取次数");
                }
                if (AppData.Instance.isJiesuoHongbao)
                {
                    AppData.Instance.isJiesuoHongbao = false;
                    SDKTool._instan.UMStatistics(328, "解锁新球红包领取次数");
                    Debug.LogError("解锁新球红包领取次数");
                }
                if (AppData.Instance.isMergeHongbao)
                {
                    AppData.Instance.isMergeHongbao = false;
                    SDKTool._instan.UMStatistics(330, "购买球、合成球每累计20次红包领取次数");
                    Debug.LogError("购买球、合成球每累计20次红包领取次数");
                }
                // isOpen is set before the ad result is known, so closing after the second ad
                // callback still skips the interstitial.
                isOpen = true;
                //开启红包
                if (AppData.Instance.isAD)
                {
                    //播放视频。
                    Debug.LogError("广告领取...");
                    // The first callback swaps to the result panel and pays; the second restores
                    // the first panel and pays nothing.
                    SDKTool._instan.ShowAd(AdType.Video.ToString(), "YOUR_VIDEO_AD_ID", () =>
                    {
                        Show1.SetActive(false);
                        CheckMoney();
                        Show2.SetActive(true);
                    }, () =>
                    {
                        Show1.SetActive(true);
                        Show2.SetActive(false);
                    });
                }
                else
                {
                    Show1.SetActive(false);
                    CheckMoney();
                    Show2.SetActive(true);
                }
                break;
            case "GetBtn":
                // Opens HongbaoDlg through UIMgr, which stacks it above this dialog without hiding
                // this one.
                UIMgr.Instance.ShowDlg<HongbaoDlg>();
                break;
        }
    }

    void CheckMoney()
    {
        // Without ads the payout is a fixed 1; with ads it is 2% of the gap between
        // CumulativeMoney and 10, rounded to two places, e.g. cumulative 4.5 gives (10 - 4.5) *
        // 0.02 = 0.11, so payouts shrink as the total nears 10.
        if (!AppData.Instance.isAD)
        {
            c_money = 1;
        }
        else
        {
            c_money = Math.Round((10 - AppData.Instance.CumulativeMoney) * 0.02f, 2);
            // An amount that rounds to zero is raised to 0.01, e.g. cumulative 9.9 gives 0.002,
            // which rounds to 0.00.
            c_money = c_money == 0 ? 0.01 : c_money;

            // Only the ad path adds to CumulativeMoney here, so the no-ad payout of 1 does not
            // shrink later ad payouts.
            AppData.Instance.CumulativeMoney += c_money;
        }

        Debug.LogError("获得金额---" + c_money);
        AppData.Instance.AllMoney = Math.Round(AppData.Instance.AllMoney + c_money, 2);

        // A payout of exactly 1 is shown as "1.0"; other amounts use default double formatting.
        currentMoney.text = c_money == 1 ? "1.0" : c_money.ToString();
        allMoney.text = AppData.Instance.AllMoney.ToString() + "元";

        // The merge and check layers also show the total; each is refreshed only while its static
        // instance exists.
        if (MergeLayer._instance != null)
        {
            MergeLayer._instance.myMoney.text = AppData.Instance.AllMoney.ToString() + "元";
        }

        if (CheckLayer._instance != null)
        {
            CheckLayer._instance.myMoney.text = AppData.Instance.AllMoney.ToString() + "元";
        }
    }


}
