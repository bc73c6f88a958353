/*
 * Main merge screen. When shown, it fills in the money text and recomputes the daily-task and
 * achievement badges from AppData, then activates itself. Button clicks are routed by GameObject
 * name to open the mode selection layer or the sign-in dialog.
 */
using UnityEngine;
using UnityEngine.UI;

//合成界面（主界面）
public class MergeLayer : BaseLayer
{
    public static MergeLayer _instance;

    [Header("礼盒掉落的球预设")]
    public GameObject ball;

    [Header("显示红包金额")]
    public Text myMoney;

    [Header("签到奖励提示")]
    public GameObject rewardTip;

    [Header("侧边滑出栏")]
    public GameObject sliderBarUI;

    [Header("每日任务红点")]
    public GameObject dailyMaskTip;
    [Header("每日任务可领取数量")]
    public Text dailyMaskNum;

    [Header("成就红点")]
    public GameObject achieveTip;
    [Header("成就数量")]
    public Text achieveNum;

    void Awake()
    {
        _instance = this;
    }

    public override void OnShow(object obj)
    {
        myMoney.text = AppData.Instance.AllMoney.ToString() + "元";
        RefreshDailyMaskNum();
        RefreshAchieveNum();
        // Base activation comes last, so the texts are already set when the layer appears.
        base.OnShow(obj);
    }

    //关闭侧边滑出栏
    public void CloseSliderBarUI()
    {
        sliderBarUI.SetActive(false);
    }

    /// <summary>
    /// 每日任务红点：已完成还没领取的任务数（看广告 5 次、使用钻石 5 次、合成 20 次）
    /// </summary>
    public void RefreshDailyMaskNum()
    {
        int num = 0;
        // Each task counts only when its goal is met and its isGetMask flag is 0; 6 ad views with
        // isGetMask[0] at 0 adds one.
        if (AppData.Instance.getADTimes_5 >= 5 && AppData.Instance.isGetMask[0] == 0)
        {
            num++;
        }
        if (AppData.Instance.useDiaTimes_5 >= 5 && AppData.Instance.isGetMask[1] == 0)
        {
            num++;
        }
        if (AppData.Instance.mergeTimes_20 >= 20 && AppData.Instance.isGetMask[2] == 0)
        {
            num++;
        }
        dailyMaskNum.text = num.ToString();
        // The badge hides when nothing is claimable, but the count text is still updated.
        dailyMaskTip.SetActive(num > 0);
    }

    /// <summary>
    /// 成就红点：看广告每满 10 次一个
    /// </summary>
    public void RefreshAchieveNum()
    {
        // Integer division: 25 ad views give 2, and 9 give 0, which hides the badge.
        int num = AppData.Instance._GetADTimes / 10;
        achieveNum.text = num.ToString();
        achieveTip.SetActive(num > 0);
    }

    public void OnBtnListener(GameObject btn)
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn);
        // Any other button name only plays the sound.
        switch (btn.name)
        {
            //进入玩法选择
            case "CheckBtn":
                MonoSingleton<UIMgr>.Instance.ShowLayer<CheckLayer>();
                break;
            //签到
            case "RewardBtn":
                MonoSingleton<UIMgr>.Instance.ShowDlg<RewardDlg>();
                break;
        }
    }
}
