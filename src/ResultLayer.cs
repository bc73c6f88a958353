/*
 * Builds the result screen shown after a round in every game mode, deciding between the pass and
 * fail panels, the coin or diamond reward, the star rating and the claim buttons. OnShow hides and
 * locks everything, turns on the panels each mode needs, may run a video or interstitial ad, and
 * then calls Init. Init dispatches to the Checkpoint, Goal or Jump result method, which sets the
 * labels and reward amounts and waits for LoadResultAnima. When that animation ends, CheckStar
 * turns the round's score into a rating, stores any improvement and starts ShowStar, which lights
 * the stars, fills the star bar, grants keys and finally unlocks the buttons. The fields coinNum,
 * diaNum and _stars carry values from these steps to OnBtnListener, which pays the reward and
 * returns to the merge layer; its AgainBtn case goes through StartLevel, which rebuilds the
 * current mode's level.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using SonicBloom.Koreo;

/// <summary>
/// While the layer is active, Update refreshes the coin and diamond counters every frame. OnDisable
/// stops every coroutine this component started, including the AnimListener wait and ShowStar.
/// </summary>
public class ResultLayer : BaseLayer
{
    /// <summary>
    /// Coin reward for this round. Endless and Jump set it from getCoinNumOnce. Coin levels in
    /// Checkpoint set it to a random 18–22 times getSpeed. GetBtn pays it once and the double path
    /// pays it times two.
    /// </summary>
    private double coinNum;
    /// <summary>
    /// Diamond reward for this round: 2 for early levels and Shoot, 4 for later levels. The diamond
    /// CollectCoin paths pay it, or twice it after the double-reward video.
    /// </summary>
    private int diaNum;

    [Header("领取按钮在星星显示完毕再出现")]
    public GameObject BtnList;
    [Header("体验关结算显示")]
    public Text ExpResultT;
    [Header("失败结算显示修改")]
    public Text failedShow;
    [Header("结算奖励钻石")]
    public Text diaNumT;
    [Header("结算奖励金币")]
    public Text coinNumT;
    [Header("领取按钮")]
    public Button GetBtn;
    [Header("双倍领取按钮")]
    public Button DoubleGetBtn;
    [Header("过关结算新加星星进度条变化")]
    public Image newStarSlider;

    [Header("结算钥匙列表")]
    public List<GameObject> keyList;

    [Header("结算宝箱动画")]
    public Animation BoxAnima;

    [Header("结算宝箱显示")]
    public GameObject boxShow;

    [Header("关卡模式结算金币收集位置")]
    public GameObject coinPos;
    [Header("关卡模式结算钻石收集位置")]
    public GameObject diamondPos;

    /// <summary>
    /// The coin path passes _coin and coinPos to CollectCoin, and the diamond path passes _diamond
    /// and diamondPos.
    /// </summary>
    [Header("关卡模式结算金币奖励位置")]
    public Transform _coin;
    [Header("关卡模式结算钻石奖励位置")]
    public Transform _diamond;

    [Header("金币显示")]
    public Text coinShow;
    [Header("钻石显示")]
    public Text diamondShow;

    [Header("成功显示")]
    public GameObject Success;
    [Header("金币关过关显示")]
    public GameObject Coin_Success;
    [Header("普通关过关显示")]
    public GameObject Normal_Success;

    [Header("失败显示")]
    public GameObject Failed;

    [Header("金币关卡当前关卡")]
    public Text currentPoint;
    [Header("普通关卡当前关卡")]
    public Text normalPoint;

    /// <summary>
    /// AnimListener waits on this animation. Its callback then plays winAnima or loseAnima, so the
    /// win or lose display always follows the load animation.
    /// </summary>
    public Animation LoadResultAnima;
    public Animation winAnima;
    public Animation loseAnima;

    /// <summary>
    /// Star rating from 0 to 3. Init resets it to 0 and CheckStar sets it. ShowStar lights that
    /// many entries of starAnima, and the statistics ids add it as an offset.
    /// </summary>
    private int _stars;

    [Header("星星动画")]
    public List<Animation> starAnima;

    [Header("无尽模式的结算")]
    public GameObject endlessUi;
    [Header("无尽模式的文字")]
    public Text text2;
    [Header("无尽模式打破记录")]
    public GameObject endlessSuccess;
    [Header("无尽模式没打破记录")]
    public GameObject endlessFailed;
    [Header("无尽模式中获得的金币")]
    public Text endlessCoinNum;

    /// <summary>
    /// The order matters here. Every reward control is first forced hidden or locked, then each
    /// mode branch turns on only what it needs, and base.OnShow runs after that. The ad step comes
    /// last and always ends in Init, which fills in keys, stars and the mode result.
    /// </summary>
    public override void OnShow(object obj)
    {

        //显示隐藏部分；
        GetBtn.enabled = false;
        // Setting Button.enabled to false on both reward buttons blocks clicks without hiding
        // them. They stay locked until a mode branch, the lose animation callback or the end of
        // ShowStar sets enabled back to true.
        DoubleGetBtn.enabled = false;
        // Cleared again in every button path. StartLevel sets it back to true when a level starts.
        GameInfo.Instance.isPlaying = false;
        BtnList.SetActive(false);
        endlessUi.SetActive(false);
        currentPoint.gameObject.SetActive(false);
        endlessFailed.SetActive(false);
        endlessSuccess.SetActive(false);

        // Checkpoint shows the coin panel and level label for now. CheckPointResult later picks
        // between Coin_Success and Normal_Success for the played level.
        if (GameInfo.Instance._gameMode == GameMode.Checkpoint)
        {
            Coin_Success.SetActive(true);
            currentPoint.gameObject.SetActive(true);

        }

        // JumpGame keeps endlessUi hidden and uses the normal success panel. It still runs the
        // record-panel logic and reads getCoinNumOnce into coinNum here.
        if (GameInfo.Instance._gameMode == GameMode.JumpGame)
        {

            Coin_Success.SetActive(false);
            endlessUi.SetActive(false);
            Normal_Success.SetActive(true);
            Failed.SetActive(false);
            Success.SetActive(true);

            // endlessNewRecord chooses which of the two record panels becomes visible and what
            // text2 says. Without a record, endlessFailed shows with the keep-trying text.
            if (UserData._instance.endlessNewRecord)
            {
                endlessSuccess.SetActive(true);
                if (GameInfo.Instance._gameMode == GameMode.EndlessGame)
                {
                    AppData.Instance.endlessMax = G_EndlessPlayer.Instance.score;
                    text2.text = "新记录";
                }
                if (GameInfo.Instance._gameMode == GameMode.JumpGame)
                {
                    text2.text = "完美通关";
                }
            }
            else
            {
                endlessFailed.SetActive(true);
                text2.text = "继续加油";

            }

            // getCoinNumOnce is read as the round's coin gain, and SetNumGUI formats it for the
            // label.
            coinNum = UserData._instance.getCoinNumOnce;
            endlessCoinNum.text = "金币+" + UserData._instance.SetNumGUI(coinNum);


        }
        if (GameInfo.Instance._gameMode == GameMode.Goal)
        {
            Coin_Success.SetActive(true);
            currentPoint.gameObject.SetActive(true);
        }

        // Score bands for statistics. Scores up to 1000 log nothing, each further 1000 band up to
        // 4000 logs one id, and anything above 4000 logs 252. For example, a score of 2500 fails
        // the ≤1000 and ≤2000 tests, meets ≤3000 and logs 250.
        if (GameInfo.Instance._gameMode == GameMode.EndlessGame)
        {
            if (G_EndlessPlayer.Instance.score <= 1000)
            {

            }
            else if (G_EndlessPlayer.Instance.score <= 2000)
            {
                SDKTool._instan.UMStatistics(249, "左右滑球结算超过1000m");
            }
            else if (G_EndlessPlayer.Instance.score <= 3000)
            {
                SDKTool._instan.UMStatistics(250, "左右滑球结算超过2000m");
            }
            else if (G_EndlessPlayer.Instance.score <= 4000)
            {
                SDKTool._instan.UMStatistics(251, "左右滑球结算超过3000m");
            }
            else
            {
                SDKTool._instan.UMStatistics(252, "左右滑球结算超过4000m");
            }

            // Endless unlocks the buttons right away because Init returns early for this mode, so
            // no star step will run to unlock them later.
            GetBtn.enabled = true;
            DoubleGetBtn.enabled = true;
            BtnList.SetActive(true);
            Coin_Success.SetActive(false);
            endlessUi.SetActive(true);
            Normal_Success.SetActive(false);
            Failed.SetActive(false);
            Success.SetActive(true);

            if (UserData._instance.endlessNewRecord)
            {
                endlessSuccess.SetActive(true);
                if (GameInfo.Instance._gameMode == GameMode.EndlessGame)
                {
                    // A new endless record is copied into endlessMax here, before Init runs.
                    AppData.Instance.endlessMax = G_EndlessPlayer.Instance.score;
                    text2.text = "新记录";
                }
                if (GameInfo.Instance._gameMode == GameMode.JumpGame)
                {
                    text2.text = "完美通关";
                }
            }
            else
            {
                endlessFailed.SetActive(true);
                text2.text = "继续加油";

            }

            coinNum = UserData._instance.getCoinNumOnce;
            endlessCoinNum.text = "金币+" + UserData._instance.SetNumGUI(coinNum);
        }
        // Shoot pays a fixed 2 diamonds with the buttons open at once. Init has no result method
        // for this mode, so only the key, slider and star reset steps run.
        if (GameInfo.Instance._gameMode == GameMode.Shoot)
        {
            GetBtn.enabled = true;
            DoubleGetBtn.enabled = true;
            BtnList.SetActive(true);
            Coin_Success.SetActive(false);
            Normal_Success.SetActive(true);
            Failed.SetActive(false);
            Success.SetActive(true);
            diaNum = 2;
            diaNumT.text = "钻石+" + UserData._instance.SetNumGUI(diaNum);

        }

        base.OnShow(obj);
        failedShow.text = "合成<color=#FFEB10><size=23>球球等级越高</size></color>，闯关越容易！";

        // Resets the box display that ShowStar may have swapped on an earlier result screen.
        boxShow.SetActive(true);
        BoxAnima.gameObject.SetActive(false);

        // isNoXin_Relive is one-shot: it is cleared right after the relive video is requested.
        // Both ad callbacks are empty and Init is called straight after ShowAd, so the result
        // screen does not wait for the ad's outcome.
        if (UserData._instance.isNoXin_Relive)
        {
            SDKTool._instan.ShowAd(AdType.Video.ToString(), "YOUR_RELIVE_VIDEO_AD_ID", () =>
            {

            }, () =>
            {

            });
            UserData._instance.isNoXin_Relive = false;
            Init();
        }
        else
        {
            // Counts result screens shown without the relive flag. When the count reaches gkcp,
            // one interstitial is requested and the count restarts. For example, with gkcp 3,
            // every third such screen shows one; with gkcp 1 or less, every screen does.
            AppData.Instance.AdNum++;
            if (AppData.Instance.AdNum >= AppData.Instance.gkcp)
            {
                SDKTool._instan.ShowAd(AdType.Interstitial.ToString(), "YOUR_INTERSTITIAL_AD_ID", null, null);
                AppData.Instance.AdNum = 0;
            }
            Init();
        }
    }

    /// <summary>
    /// Endless handles only the optional red-packet dialog and then returns, leaving keys, slider
    /// and stars untouched. Every other mode refreshes the keys, the slider and the hidden stars,
    /// then hands off to its own result method.
    /// </summary>
    void Init()
    {
        if (GameInfo.Instance._gameMode == GameMode.EndlessGame)
        {
            // This block repeats in every result method. When hbCheck is "0" it sets isAD and a
            // pass or fail flag, opens ShowHongbaoDlg and sets failNum to 0, which restarts the
            // count of consecutive failures.
            if (AppData.Instance.hbCheck == "0")
            {
                AppData.Instance.isAD = true;
                AppData.Instance.isPassHongbao = true;
                UIMgr.Instance.ShowDlg<ShowHongbaoDlg>();
                AppData.Instance.failNum = 0;

                SDKTool._instan.UMStatistics(323, "通关成功红包弹出次数");
            }
            return;
        }
        ExpResultT.gameObject.SetActive(false);
        // Shows exactly _keyNum keys from the left. For example, _keyNum 2 turns on slots 0 and 1
        // and turns off the rest.
        for (int i = 0; i < keyList.Count; i++)
        {
            if (i < UserData._instance._keyNum)
            {
                keyList[i].SetActive(true);
            }
            else
            {
                keyList[i].SetActive(false);
            }
        }

        //当前星星进度
        newStarSlider.fillAmount = UserData._instance._newStarNum / 9f;

        // Reset so a rating from an earlier screen cannot reach ShowStar. A score below the lowest
        // threshold leaves it at this 0.
        _stars = 0;
        for (int i = 0; i < starAnima.Count; i++)
        {
            starAnima[i].gameObject.SetActive(false);
        }

        // Seeds the counters before the first Update frame.
        coinShow.text = UserData._instance.SetNumGUI(UserData._instance.CoinNum);
        diamondShow.text = UserData._instance.SetNumGUI(UserData._instance.DiamondNum);

        if (GameInfo.Instance._gameMode == GameMode.Checkpoint)
        {
            CheckPointResult();
        }
        if (GameInfo.Instance._gameMode == GameMode.Goal)
        {
            GoalResult();
        }
        if (GameInfo.Instance._gameMode == GameMode.JumpGame)
        {
            JumpResult();
        }
    }

    /// <summary>
    /// In the pass branch the played level is taken as CurrentPoint − 1 for the label, _passPoint
    /// and the statistics. The one exception is CurrentPoint 50 with isThreePoint, which is
    /// labelled 50. The fail branch uses CurrentPoint itself.
    /// </summary>
    void CheckPointResult()
    {
        if (PlayerControl._instance.isPass)
        {
            // The first clear while TeachMergeTimes is 0 and MaxBallLv is 1 sets TeachMergeTimes
            // to 1, so this path and event 3 fire only once. Its red packet logs 322, while every
            // other pass logs 323.
            if (GameData._instance.GetInt("TeachMergeTimes", 0) == 0 && AppData.Instance.MaxBallLv == 1)
            {
                GameData._instance.SetInt("TeachMergeTimes", 1);
                SDKTool._instan.UMStatistics(3, "新手引导教学关通关成功");
                if (AppData.Instance.hbCheck == "0")
                {
                    AppData.Instance.isAD = true;
                    AppData.Instance.isPassHongbao = true;
                    UIMgr.Instance.ShowDlg<ShowHongbaoDlg>();
                    AppData.Instance.failNum = 0;

                    SDKTool._instan.UMStatistics(322, "教学关红包领取");
                    Debug.LogError("教学关首通红包...");
                }
            }
            else
            {
                if (AppData.Instance.hbCheck == "0")
                {
                    AppData.Instance.isAD = true;
                    AppData.Instance.isPassHongbao = true;
                    UIMgr.Instance.ShowDlg<ShowHongbaoDlg>();
                    AppData.Instance.failNum = 0;

                    SDKTool._instan.UMStatistics(323, "通关成功红包弹出次数");
                }
            }
            if (GameData._instance.GetInt("TeachMergeTimes", 0) == 3 && AppData.Instance.MaxBallLv == 1)
            {
                SDKTool._instan.UMStatistics(5, "新手引导高等级球体验关通关成功");
            }

            SDKTool._instan.UMFinishLevel((AppData.Instance.CurrentPoint - 1).ToString());

            Debug.LogError("通过成功..." + (AppData.Instance.CurrentPoint - 1).ToString());

            // Statistics bucket by played level: level 5 logs 76, levels 1–9 other than 5 log 72,
            // and level 10 and above logs 74. Levels 0 and −1 log nothing here.
            if (AppData.Instance.CurrentPoint - 1 >= 1)
            {
                if (AppData.Instance.CurrentPoint - 1 != 5)
                {
                    if (AppData.Instance.CurrentPoint - 1 <= 9)
                    {
                        SDKTool._instan.UMStatistics(72, "1到9关（非金币关）通关成功结算展示");
                    }
                    else
                    {
                        SDKTool._instan.UMStatistics(74, "11到29关（非金币关）通关成功结算展示");
                    }
                }
                else
                {
                    SDKTool._instan.UMStatistics(76, "金币关通关结算界面展示");
                }
            }

            // With CurrentPoint 50 and isThreePoint the round counts as a coin level. The coin
            // amount is Random.Range(18, 23), whose integer upper bound is exclusive, times
            // getSpeed. For example, a roll of 20 with getSpeed 2 gives 40.
            if (AppData.Instance.CurrentPoint == 50 && PlayerControl._instance.isThreePoint)
            {
                if (AppData.Instance.CurrentPoint - 1 > AppData.Instance._passPoint)
                {
                    Debug.LogError("过关+1...");
                    AppData.Instance._passPoint = AppData.Instance.CurrentPoint - 1;
                }


                Coin_Success.SetActive(true);
                coinNum = UnityEngine.Random.Range(18, 23) * UserData._instance.getSpeed;
                coinNumT.text = "金币+" + UserData._instance.SetNumGUI(coinNum);
                Normal_Success.SetActive(false);
            }
            else
            {

                // _passPoint only grows, so replaying an earlier level never lowers the highest
                // cleared level.
                if (AppData.Instance.CurrentPoint - 1 > AppData.Instance._passPoint)
                {
                    Debug.LogError("过关+1...");
                    AppData.Instance._passPoint = AppData.Instance.CurrentPoint - 1;
                }

                // A coin level is a played level that is a non-zero multiple of 5, or the −1
                // teaching level. For example, played level 10 pays coins, played level 7 pays 2
                // diamonds and played level 12 pays 4. The trial level 0 fails the multiple-of-5
                // test and pays 2 diamonds.
                if (((AppData.Instance.CurrentPoint - 1) % 5 == 0 && AppData.Instance.CurrentPoint - 1 != 0) || AppData.Instance.CurrentPoint - 1 == -1)
                {
                    Coin_Success.SetActive(true);
                    coinNum = UnityEngine.Random.Range(18, 23) * UserData._instance.getSpeed;
                    coinNumT.text = "金币+" + UserData._instance.SetNumGUI(coinNum);
                    Normal_Success.SetActive(false);
                }
                else
                {
                    Coin_Success.SetActive(false);
                    Normal_Success.SetActive(true);
                    if (AppData.Instance.CurrentPoint - 1 <= 10)
                    {
                        diaNum = 2;
                    }
                    else
                    {
                        diaNum = 4;
                    }
                    diaNumT.text = "钻石+" + UserData._instance.SetNumGUI(diaNum);
                }
            }

            Success.SetActive(true);
            Failed.SetActive(false);

            // Labels: −1 shows the teaching-level text, 0 shows the trial-level text and turns on
            // ExpResultT, the level 50 three-point case shows 50, and any other level shows the
            // played level number.
            if (AppData.Instance.CurrentPoint - 1 == -1)
            {
                currentPoint.text = "教学关";
                normalPoint.text = "教学关";
            }
            else if (AppData.Instance.CurrentPoint - 1 == 0)
            {
                currentPoint.text = "体验关";
                normalPoint.text = "体验关";
                ExpResultT.gameObject.SetActive(true);
            }
            else if (AppData.Instance.CurrentPoint == 50 && PlayerControl._instance.isThreePoint)
            {
                currentPoint.text = "第" + 50 + "关";
                normalPoint.text = "第" + 50 + "关";
            }
            else
            {
                currentPoint.text = "第" + (AppData.Instance.CurrentPoint - 1).ToString() + "关";
                normalPoint.text = "第" + (AppData.Instance.CurrentPoint - 1).ToString() + "关";
            }
        }
        else
        {
            // failNum is shared by all modes and counts failures since it was last reset. The
            // second failure opens the fail red packet and resets the count, but only while
            // hbCheck is "0". Otherwise the count keeps rising, so every later failure meets the ≥
            // 2 test again.
            AppData.Instance.failNum++;
            if (AppData.Instance.failNum >= 2)
            {
                if (AppData.Instance.hbCheck == "0")
                {
                    AppData.Instance.isAD = true;
                    AppData.Instance.isFailHongbao = true;
                    UIMgr.Instance.ShowDlg<ShowHongbaoDlg>();
                    AppData.Instance.failNum = 0;

                    SDKTool._instan.UMStatistics(325, "通关失败连续两次红包弹出次数");
                }
            }
            // Failure reports and labels use CurrentPoint unchanged, unlike the pass branch.
            SDKTool._instan.UMFailLevel(AppData.Instance.CurrentPoint.ToString());

            Debug.LogError("通关失败..." + AppData.Instance.CurrentPoint);


            Success.SetActive(false);
            Failed.SetActive(true);
            currentPoint.text = "第" + AppData.Instance.CurrentPoint.ToString() + "关";
            normalPoint.text = "第" + AppData.Instance.CurrentPoint.ToString() + "关";
        }

        // Runs once LoadResultAnima finishes. Coin levels unlock the buttons with no star step.
        // Other passed levels read three thresholds for the played level and call CheckStar. A
        // failure plays the lose animation and unlocks the buttons but leaves BtnList hidden.
        StartCoroutine(GameInfo.Instance.AnimListener(LoadResultAnima, "LoadResultAnima", () =>
        {
            if (PlayerControl._instance.isPass)
            {
                winAnima.Play("winAnima");

                if (AppData.Instance.CurrentPoint == 50 && PlayerControl._instance.isThreePoint)
                {
                    GetBtn.enabled = true;
                    DoubleGetBtn.enabled = true;
                    BtnList.SetActive(true);
                }
                else
                {
                    if (((AppData.Instance.CurrentPoint - 1) % 5 == 0 && AppData.Instance.CurrentPoint - 1 != 0) || AppData.Instance.CurrentPoint - 1 == -1)
                    {
                        GetBtn.enabled = true;
                        DoubleGetBtn.enabled = true;
                        BtnList.SetActive(true);
                    }
                    else
                    {
                        // AllBox is the score compared with the thresholds. Index 0 of
                        // starNum_CheckPoint is the one-star bar and index 2 is the three-star
                        // bar.
                        int all = PlayerControl._instance.AllBox;
                        int star3 = ConfigManager.Instance.starsInfoConfig.GetStarNumInfo(AppData.Instance.CurrentPoint - 1).starNum_CheckPoint[2];
                        int star2 = ConfigManager.Instance.starsInfoConfig.GetStarNumInfo(AppData.Instance.CurrentPoint - 1).starNum_CheckPoint[1];
                        int star1 = ConfigManager.Instance.starsInfoConfig.GetStarNumInfo(AppData.Instance.CurrentPoint - 1).starNum_CheckPoint[0];

                        CheckStar(all, star1, star2, star3);
                    }
                }
            }
            else
            {
                loseAnima.Play("failedAnima");
                GetBtn.enabled = true;
                DoubleGetBtn.enabled = true;
            }
        }));
    }

    void GoalResult()
    {
        // The played level: the id before its advance, or the id itself on the last level.
        int level = GoalControl._instance.isToNext ? AppData.Instance.GoalCurrentID - 1 : AppData.Instance.GoalCurrentID;
        // Diamonds here depend on GoalCurrentID − 1, while the label and the stars use the
        // captured level.
        if (GoalControl._instance.isPass)
        {
            if (AppData.Instance.hbCheck == "0")
            {
                AppData.Instance.isAD = true;
                AppData.Instance.isPassHongbao = true;
                UIMgr.Instance.ShowDlg<ShowHongbaoDlg>();
                AppData.Instance.failNum = 0;

                SDKTool._instan.UMStatistics(323, "通关成功红包弹出次数");
            }

            Coin_Success.SetActive(false);
            Normal_Success.SetActive(true);
            if (AppData.Instance.GoalCurrentID - 1 <= 10)
            {
                diaNum = 2;
            }
            else
            {
                diaNum = 4;
            }
            diaNumT.text = "钻石+" + UserData._instance.SetNumGUI(diaNum);

            Success.SetActive(true);
            Failed.SetActive(false);

            Debug.LogError(AppData.Instance.GoalCurrentID);
            // The label shows level + 1, so level index 0 reads as 第1关.
            currentPoint.text = "第" + (level + 1).ToString() + "关";
            normalPoint.text = "第" + (level + 1).ToString() + "关";
        }
        else
        {

            AppData.Instance.failNum++;
            if (AppData.Instance.failNum >= 2)
            {
                if (AppData.Instance.hbCheck == "0")
                {
                    AppData.Instance.isAD = true;
                    AppData.Instance.isFailHongbao = true;
                    UIMgr.Instance.ShowDlg<ShowHongbaoDlg>();
                    AppData.Instance.failNum = 0;

                    SDKTool._instan.UMStatistics(325, "通关失败连续两次红包弹出次数");
                }
            }
            Success.SetActive(false);
            Failed.SetActive(true);
            // On failure the label shows GoalCurrentID + 1, the level that was not passed, while on
            // success it shows the played level.
            currentPoint.text = "第" + (AppData.Instance.GoalCurrentID + 1).ToString() + "关";
            normalPoint.text = "第" + (AppData.Instance.GoalCurrentID + 1).ToString() + "关";
        }

        // The lambda uses the same level local as the label, so stars are judged against the
        // played level's starNum_Goal thresholds.
        StartCoroutine(GameInfo.Instance.AnimListener(LoadResultAnima, "LoadResultAnima", () =>
        {
            if (GoalControl._instance.isPass)
            {
                winAnima.Play("winAnima");

                // _score is the goal-mode score compared with the thresholds.
                int all = GoalControl._instance._score;
                int star3 = ConfigManager.Instance.starsInfoConfig.GetStarNumInfo(level).starNum_Goal[2];
                int star2 = ConfigManager.Instance.starsInfoConfig.GetStarNumInfo(level).starNum_Goal[1];
                int star1 = ConfigManager.Instance.starsInfoConfig.GetStarNumInfo(level).starNum_Goal[0];
                CheckStar(all, star1, star2, star3);
                Debug.LogError("???");
            }
            else
            {
                loseAnima.Play("failedAnima");
                GetBtn.enabled = true;
                DoubleGetBtn.enabled = true;
            }
        }));
    }

    /// <summary>
    /// Follows the same pattern as GoalResult, with jumpCheckpointId, JumpBallInfo and starNum_Jump
    /// in place of the goal values.
    /// </summary>
    void JumpResult()
    {
        if (JumpBallInfo._instance.isPass)
        {
            if (AppData.Instance.hbCheck == "0")
            {
                AppData.Instance.isAD = true;
                AppData.Instance.isPassHongbao = true;
                UIMgr.Instance.ShowDlg<ShowHongbaoDlg>();
                AppData.Instance.failNum = 0;

                SDKTool._instan.UMStatistics(323, "通关成功红包弹出次数");
            }

            Coin_Success.SetActive(false);
            Normal_Success.SetActive(true);
            if (AppData.Instance.jumpCheckpointId - 1 <= 10)
            {
                diaNum = 2;
            }
            else
            {
                diaNum = 4;
            }
            diaNumT.text = "钻石+" + UserData._instance.SetNumGUI(diaNum);

            Success.SetActive(true);
            Failed.SetActive(false);
            // When jumpCheckpointId is the last index of _jumpInfo, the label is id + 1; otherwise
            // it is the id itself, written as id − 1 + 1. For example, with five entries, id 4
            // shows 5 and id 3 shows 3.
            if (AppData.Instance.jumpCheckpointId == ConfigManager.Instance.jumpConfig._jumpInfo.Count - 1)
            {
                currentPoint.text = "第" + (AppData.Instance.jumpCheckpointId + 1).ToString() + "关";
                normalPoint.text = "第" + (AppData.Instance.jumpCheckpointId + 1).ToString() + "关";
            }
            else
            {
                currentPoint.text = "第" + (AppData.Instance.jumpCheckpointId - 1 + 1).ToString() + "关";
                normalPoint.text = "第" + (AppData.Instance.jumpCheckpointId - 1 + 1).ToString() + "关";
            }

        }
        else
        {

            AppData.Instance.failNum++;
            if (AppData.Instance.failNum >= 2)
            {
                if (AppData.Instance.hbCheck == "0")
                {
                    AppData.Instance.isAD = true;
                    AppData.Instance.isFailHongbao = true;
                    UIMgr.Instance.ShowDlg<ShowHongbaoDlg>();
                    AppData.Instance.failNum = 0;

                    SDKTool._instan.UMStatistics(325, "通关失败连续两次红包弹出次数");
                }
            }
            Success.SetActive(false);
            Failed.SetActive(true);
            // Failure always shows id + 1.
            currentPoint.text = "第" + (AppData.Instance.jumpCheckpointId + 1).ToString() + "关";
            normalPoint.text = "第" + (AppData.Instance.jumpCheckpointId + 1).ToString() + "关";
        }

        StartCoroutine(GameInfo.Instance.AnimListener(LoadResultAnima, "LoadResultAnima", () =>
        {
            if (JumpBallInfo._instance.isPass)
            {

                Debug.LogError(AppData.Instance.jumpCheckpointId);
                winAnima.Play("winAnima");

                // _Allnum is the jump-mode score compared with the thresholds.
                int all = JumpBallInfo._instance._Allnum;

                // The played level, as for the goal mode.
                int level = JumpBallInfo._instance.isToNext ? AppData.Instance.jumpCheckpointId - 1 : AppData.Instance.jumpCheckpointId;
                int star3 = ConfigManager.Instance.starsInfoConfig.GetStarNumInfo(level).starNum_Jump[2];
                int star2 = ConfigManager.Instance.starsInfoConfig.GetStarNumInfo(level).starNum_Jump[1];
                int star1 = ConfigManager.Instance.starsInfoConfig.GetStarNumInfo(level).starNum_Jump[0];

                CheckStar(all, star1, star2, star3);
            }
            else
            {
                loseAnima.Play("failedAnima");
                GetBtn.enabled = true;
                DoubleGetBtn.enabled = true;
            }
        }));
    }

    /// <summary>
    /// Thresholds are tested from highest to lowest, so the best rating a score meets wins. For
    /// example, with s1 10, s2 20 and s3 30, a score of 25 gives 2 stars. A score under s1 keeps
    /// the 0 set in Init.
    /// </summary>
    void CheckStar(int all, int s1, int s2, int s3)
    {


        if (all >= s3)
        {
            _stars = 3;


        }
        else if (all >= s2)
        {
            _stars = 2;

        }
        else if (all >= s1)
        {
            _stars = 1;

        }

        // Checkpoint statistics ids use 84 + (CurrentPoint − 2) × 3 + stars, which means three ids
        // per played level. For example, played level 3 (CurrentPoint 4) with 2 stars gives 84 + 6
        // + 2 = 92.
        if (GameInfo.Instance._gameMode == GameMode.Checkpoint)
        {
            if (AppData.Instance.CurrentPoint - 1 >= 1)
            {
                SDKTool._instan.UMStatistics(84 + (AppData.Instance.CurrentPoint - 2) * 3 + _stars, "第" + (AppData.Instance.CurrentPoint - 1).ToString() + "关" + _stars.ToString() + "星通关");
                Debug.LogError((84 + (AppData.Instance.CurrentPoint - 2) * 3 + _stars) + "----第" + (AppData.Instance.CurrentPoint - 1).ToString() + "关" + _stars.ToString() + "星通关");
            }
            // Only the improvement over the stored best for the played level counts as new. For
            // example, a best of 1 and a rating of 3 give 2 new stars and store 3, while a rating
            // of 1 against a best of 2 gives 0. Coin levels, including the −1 teaching level,
            // never reach here, because the load callback skips CheckStar for them.
            int newStars = _stars - AppData.Instance.pointStarList[AppData.Instance.CurrentPoint - 1];
            if (newStars <= 0)
            {
                newStars = 0;
            }
            else
            {
                AppData.Instance.pointStarList[AppData.Instance.CurrentPoint - 1] += newStars;
            }
            StartCoroutine(ShowStar(newStars));
        }

        if (GameInfo.Instance._gameMode == GameMode.Goal)
        {
            // Both branches come to 232 + played level × 4 + stars. For example, played level 2
            // with 3 stars logs 243. StartLevel logs the same block's zero-star slot, 232 + id ×
            // 4, when a level starts.
            if (GoalControl._instance.isToNext)
            {
                SDKTool._instan.UMStatistics(232 + (AppData.Instance.GoalCurrentID - 1) * 4 + _stars, "左右灌篮第" + (AppData.Instance.GoalCurrentID).ToString() + "关" + _stars.ToString() + "星通关");
                Debug.LogError((232 + (AppData.Instance.GoalCurrentID - 1) * 4 + _stars) + "-------左右灌篮第" + (AppData.Instance.GoalCurrentID).ToString() + "关" + _stars.ToString() + "星通关");
            }
            else
            {
                SDKTool._instan.UMStatistics(232 + AppData.Instance.GoalCurrentID * 4 + _stars, "左右灌篮第" + (AppData.Instance.GoalCurrentID + 1).ToString() + "关" + _stars.ToString() + "星通关");
                Debug.LogError((232 + (AppData.Instance.GoalCurrentID - 1) * 4 + _stars) + "-------左右灌篮第" + (AppData.Instance.GoalCurrentID).ToString() + "关" + _stars.ToString() + "星通关");
            }
            // The played level's slot: id − 1 after an advance, the id itself on the last level.
            int level = GoalControl._instance.isToNext ? AppData.Instance.GoalCurrentID - 1 : AppData.Instance.GoalCurrentID;
            // Stores only an improvement, in the same way as the checkpoint list, in the played
            // level's slot.
            int newStars = _stars - AppData.Instance.goalStarList[level];
            if (newStars <= 0)
            {
                newStars = 0;
            }
            else
            {
                AppData.Instance.goalStarList[level] += newStars;
            }
            StartCoroutine(ShowStar(newStars));
        }

        if (GameInfo.Instance._gameMode == GameMode.JumpGame)
        {
            // Jump ids use base 255 with four per level. For example, played level 1 with 2 stars
            // logs 255 + 4 + 2 = 261. The star-list slot is id − 1 after an advance and id on the
            // last level.
            if (JumpBallInfo._instance.isToNext)
            {
                SDKTool._instan.UMStatistics(255 + (AppData.Instance.jumpCheckpointId - 1) * 4 + _stars, "左右弹球第" + (AppData.Instance.jumpCheckpointId).ToString() + "关" + _stars.ToString() + "星通关");
                Debug.LogError((255 + (AppData.Instance.jumpCheckpointId - 1) * 4 + _stars) + "-------左右弹球第" + (AppData.Instance.jumpCheckpointId).ToString() + "关" + _stars.ToString() + "星通关");

                int newStars = _stars - AppData.Instance.jumpStarList[AppData.Instance.jumpCheckpointId - 1];
                if (newStars <= 0)
                {
                    newStars = 0;
                }
                else
                {
                    AppData.Instance.jumpStarList[AppData.Instance.jumpCheckpointId - 1] += newStars;
                    Debug.LogError(AppData.Instance.jumpCheckpointId - 1);
                }
                StartCoroutine(ShowStar(newStars));
            }
            else
            {

                SDKTool._instan.UMStatistics(255 + AppData.Instance.jumpCheckpointId * 4 + _stars, "左右弹球第" + (AppData.Instance.jumpCheckpointId + 1).ToString() + "关" + _stars.ToString() + "星通关");
                Debug.LogError((255 + AppData.Instance.jumpCheckpointId * 4 + _stars) + "-------左右弹球第" + (AppData.Instance.jumpCheckpointId + 1).ToString() + "关" + _stars.ToString() + "星通关");


                int newStars = _stars - AppData.Instance.jumpStarList[AppData.Instance.jumpCheckpointId];
                if (newStars <= 0)
                {
                    newStars = 0;
                }
                else
                {
                    AppData.Instance.jumpStarList[AppData.Instance.jumpCheckpointId] += newStars;
                    Debug.LogError(AppData.Instance.jumpCheckpointId - 1);
                }
                StartCoroutine(ShowStar(newStars));
            }
        }
    }

    /// <summary>
    /// First lights _stars stars one by one. It then shows the buttons, still locked, and steps the
    /// bar once for each new star, handing out keys at every third star. The buttons unlock only
    /// when all of that has finished.
    /// </summary>
    IEnumerator ShowStar(int _newNum)
    {
        //挨个把星星点亮
        for (int i = 0; i < starAnima.Count; i++)
        {
            // Only the earned stars are lit, and unlit indices pass without any wait.
            if (i < _stars)
            {
                starAnima[i].gameObject.SetActive(true);


                //根据星星星级...
                if (i == 0)
                {
                    SoundManager.Instance.Play(Enums.SoundId.Star1);
                }
                else if (i == 1)
                {
                    SoundManager.Instance.Play(Enums.SoundId.Star2);
                }
                else if (i == 2)
                {
                    SoundManager.Instance.Play(Enums.SoundId.Star3);
                }
                // There is one 0.65 s pause after each lit star, so three stars take about 1.95 s
                // before the bar starts.
                yield return new WaitForSeconds(0.65f);
            }
        }

        // BtnList becomes visible here, but GetBtn and DoubleGetBtn stay locked until the bar
        // animation below ends.
        BtnList.SetActive(true);

        //逐渐点亮进度条上星星数
        for (int i = 0; i < _newNum; i++)
        {
            // Each new star raises both the key counter and the lifetime total.
            UserData._instance._newStarNum++;
            AppData.Instance.AllStarNum++;
            // Ten steps of 1/90 add up to one ninth, one star's share of the bar, over about 0.2
            // s.
            float step = 1.0f / 90;
            for (int j = 0; j < 10; j++)
            {
                yield return new WaitForSeconds(0.02f);
                newStarSlider.fillAmount += step;
            }
            // Snaps to the exact fraction so rounding from the small steps cannot build up.
            newStarSlider.fillAmount = UserData._instance._newStarNum / 9f;

            // The ninth star is tested first, because 9 would also meet the 6 and 3 tests below.
            // It plays the box animation, sets _keyNum to 3 and sets isOpenBoxUI. The bar is
            // filled to 9/9 before the counter returns to 0, so it shows full until the next Init.
            if (UserData._instance._newStarNum >= 9 && UserData._instance._newStarNum % 3 == 0)
            {
                Debug.Log("加钥匙1...");
                boxShow.SetActive(false);
                BoxAnima.gameObject.SetActive(true);
                BoxAnima.Play("BoxBtnAnima");
                UserData._instance._keyNum = 3;
                if (UserData._instance._keyNum >= 3)
                {
                    UserData._instance.isOpenBoxUI = true;
                }
                newStarSlider.fillAmount = UserData._instance._newStarNum / 9f;
                UserData._instance._newStarNum = 0;
            }
            else if (UserData._instance._newStarNum >= 6 && UserData._instance._newStarNum % 3 == 0)
            {
                Debug.Log("加钥匙2...");
                keyList[1].SetActive(true);
                UserData._instance._keyNum = 2;
                if (UserData._instance._keyNum >= 3)
                {
                    UserData._instance.isOpenBoxUI = true;
                }
                newStarSlider.fillAmount = UserData._instance._newStarNum / 9f;
            }
            else if (UserData._instance._newStarNum >= 3 && UserData._instance._newStarNum % 3 == 0)
            {
                keyList[0].SetActive(true);
                UserData._instance._keyNum = 1;
                if (UserData._instance._keyNum >= 3)
                {
                    UserData._instance.isOpenBoxUI = true;
                }
                newStarSlider.fillAmount = UserData._instance._newStarNum / 9f;
            }
        }
        // Runs after the loop on the final count, even when this round added no stars. Any
        // non-zero even count (2, 4, 6 or 8) swaps in BoxAnima and plays BoxBtnAnima1. A count
        // reset to 0 at the ninth star does not.
        if (UserData._instance._newStarNum % 2 == 0 && UserData._instance._newStarNum != 0)
        {
            boxShow.SetActive(false);
            BoxAnima.gameObject.SetActive(true);
            BoxAnima.Play("BoxBtnAnima1");
        }

        // The final unlock. Up to this point, a press on either reward button during the star or
        // bar animation is ignored.
        GetBtn.enabled = true;
        DoubleGetBtn.enabled = true;
    }

    private void Update()
    {
        // Refreshed every frame, so the counters follow any change to CoinNum or DiamondNum while
        // the layer is visible.
        coinShow.text = UserData._instance.SetNumGUI(UserData._instance.CoinNum);
        diamondShow.text = UserData._instance.SetNumGUI(UserData._instance.DiamondNum);
    }

    private void OnDisable()
    {
        // Hiding the layer mid-animation ends ShowStar early. CheckStar has already raised the
        // star list by then, but stars not yet counted are never added to _newStarNum or
        // AllStarNum.
        StopAllCoroutines();
    }

    /// <summary>
    /// Routes by the GameObject name, which must match a case exactly. A press with any other name
    /// only plays the click sound.
    /// </summary>
    public void OnBtnListener(GameObject btn)
    {
        SoundManager.Instance.Play(Enums.SoundId.Btn);

        switch (btn.name)
        {
            case "GetBtn":

                // Both reward buttons are disabled until the collect animation calls back, which
                // blocks a second claim from repeated taps or from the double button.
                GetBtn.enabled = DoubleGetBtn.enabled = false;
                // In Checkpoint the currency follows whichever panel CheckPointResult left active.
                // The fifth CollectCoin argument is 0 on the coin path and 1 on the diamond path.
                if (GameInfo.Instance._gameMode == GameMode.Checkpoint)
                {
                    if (Coin_Success.activeInHierarchy)
                    {
                        // Once collection ends, the callback clears both pools, resets the player
                        // and unlocks only the pressed button. The other button stays locked until
                        // the next OnShow.
                        UIMgr.Instance.CollectCoin(_coin, coinPos, 10, coinNum, 0, () =>
                        {
                            Debug.LogError("收集完毕...");
                            BoxPool._instance.DesObjAll();
                            RoadPool._instance.DesObjAll();

                            PlayerControl._instance.Init();
                            GameInfo.Instance.isPlaying = false;

                            btn.GetComponent<Button>().enabled = true;

                            // With CurrentPoint 0, PointLayer is opened on top of MergeLayer.
                            if (GameInfo.Instance._gameMode == GameMode.Checkpoint && AppData.Instance.CurrentPoint == 0)
                            {
                                UIMgr.Instance.ShowLayer<MergeLayer>();
                                GameInfo.Instance._gameMode = GameMode.Checkpoint;
                                UIMgr.Instance.ShowLayer<PointLayer>();
                            }
                            else
                            {
                                UIMgr.Instance.ShowLayer<MergeLayer>();
                            }
                            GameInfo.Instance.HideEndless();
                        });
                    }
                    else
                    {

                        UIMgr.Instance.CollectCoin(_diamond, diamondPos, 2, diaNum, 1, () =>
                        {
                            Debug.LogError("收集完毕...");
                            BoxPool._instance.DesObjAll();
                            RoadPool._instance.DesObjAll();

                            PlayerControl._instance.Init();
                            GameInfo.Instance.isPlaying = false;

                            btn.GetComponent<Button>().enabled = true;

                            // The diamond path with CurrentPoint 0 also shows CheckLayer and sets
                            // the fog end to 110 before PointLayer.
                            if (GameInfo.Instance._gameMode == GameMode.Checkpoint && AppData.Instance.CurrentPoint == 0)
                            {
                                UIMgr.Instance.ShowLayer<MergeLayer>();
                                GameInfo.Instance._gameMode = GameMode.Checkpoint;
                                UIMgr.Instance.ShowLayer<CheckLayer>();
                                RenderSettings.fogEndDistance = 110f;
                                UIMgr.Instance.ShowLayer<PointLayer>();

                            }
                            else
                            {
                                UIMgr.Instance.ShowLayer<MergeLayer>();
                            }
                            GameInfo.Instance.HideEndless();
                        });
                    }
                }
                else if (GameInfo.Instance._gameMode == GameMode.EndlessGame)
                {
                    // Endless always pays coins.
                    UIMgr.Instance.CollectCoin(_coin, coinPos, 10, coinNum, 0, () =>
                    {
                        Debug.LogError("收集完毕...");
                        BoxPool._instance.DesObjAll();
                        RoadPool._instance.DesObjAll();

                        PlayerControl._instance.Init();
                        GameInfo.Instance.isPlaying = false;

                        btn.GetComponent<Button>().enabled = true;

                        if (GameInfo.Instance._gameMode == GameMode.Checkpoint && AppData.Instance.CurrentPoint == 0)
                        {
                            UIMgr.Instance.ShowLayer<MergeLayer>();
                            GameInfo.Instance._gameMode = GameMode.Checkpoint;
                            UIMgr.Instance.ShowLayer<PointLayer>();
                        }
                        else
                        {
                            UIMgr.Instance.ShowLayer<MergeLayer>();
                        }
                        GameInfo.Instance.HideEndless();
                    });
                }
                else
                {
                    // Goal, JumpGame and Shoot pay diamonds here.
                    UIMgr.Instance.CollectCoin(_diamond, diamondPos, 10, diaNum, 1, () =>
                    {
                        Debug.LogError("收集完毕...");
                        BoxPool._instance.DesObjAll();
                        RoadPool._instance.DesObjAll();

                        PlayerControl._instance.Init();
                        GameInfo.Instance.isPlaying = false;

                        btn.GetComponent<Button>().enabled = true;

                        if (GameInfo.Instance._gameMode == GameMode.Checkpoint)
                        {
                            UIMgr.Instance.ShowLayer<MergeLayer>();
                            GameInfo.Instance._gameMode = GameMode.Checkpoint;
                            UIMgr.Instance.ShowLayer<PointLayer>();
                        }
                        else
                        {
                            UIMgr.Instance.ShowLayer<MergeLayer>();
                        }
                        GameInfo.Instance.HideEndless();
                    });
                }
                break;

            case "DoubleGetBtn":
                // Mode statistics are logged on the press itself, before the ad result is known.
                if (GameInfo.Instance._gameMode == GameMode.Goal)
                {
                    SDKTool._instan.UMStatistics(245, "左右灌篮结算翻倍领取");
                }
                if (GameInfo.Instance._gameMode == GameMode.EndlessGame)
                {
                    SDKTool._instan.UMStatistics(254, "左右滑球结算翻倍领取");
                }
                if (GameInfo.Instance._gameMode == GameMode.JumpGame)
                {
                    SDKTool._instan.UMStatistics(304, "左右弹球翻倍领取");
                }

                // Both reward buttons are disabled while the ad runs. The reward is only paid in
                // the success callback. The failure callback only re-enables the buttons, so a
                // skipped or failed ad leaves the reward unclaimed.
                GetBtn.enabled = DoubleGetBtn.enabled = false;
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "YOUR_DOUBLE_REWARD_VIDEO_AD_ID", () =>
                {

                    // This block reads CurrentPoint in every mode. A played level that is not a
                    // multiple of 5 logs 73 up to 9 and 75 above 9. Multiples of 5, including 0
                    // (CurrentPoint 1), log 77.
                    if (((AppData.Instance.CurrentPoint - 1) % 5 != 0))
                    {
                        if (AppData.Instance.CurrentPoint - 1 <= 9)
                        {
                            SDKTool._instan.UMStatistics(73, "1到9关（非金币关）通关成功广告翻倍奖励领取");
                        }
                        else
                        {
                            SDKTool._instan.UMStatistics(75, "11到29关（非金币关）通关成功广告翻倍奖励领取");
                        }
                    }
                    else
                    {
                        SDKTool._instan.UMStatistics(77, "金币关通关广告翻倍领取奖励");
                    }

                    // Locks the pressed button again until the collect callback, so a second tap
                    // cannot start a second doubled payout.
                    btn.GetComponent<Button>().enabled = false;

                    if (GameInfo.Instance._gameMode == GameMode.Checkpoint || GameInfo.Instance._gameMode == GameMode.EndlessGame)
                    {
                        // Endless always takes the coin path even though its Coin_Success panel is
                        // off; Checkpoint follows the panel. For example, 20 coins are paid as 40.
                        if (Coin_Success.activeInHierarchy || GameInfo.Instance._gameMode == GameMode.EndlessGame)
                        {
                            UIMgr.Instance.CollectCoin(_coin, coinPos, 10, coinNum * 2, 0, () =>
                            {
                                Debug.LogError("收集完毕...");
                                BoxPool._instance.DesObjAll();
                                RoadPool._instance.DesObjAll();

                                PlayerControl._instance.Init();
                                GameInfo.Instance.isPlaying = false;

                                btn.GetComponent<Button>().enabled = true;

                                if (GameInfo.Instance._gameMode == GameMode.Checkpoint && AppData.Instance.CurrentPoint == 0)
                                {
                                    UIMgr.Instance.ShowLayer<MergeLayer>();
                                    GameInfo.Instance._gameMode = GameMode.Checkpoint;
                                    UIMgr.Instance.ShowLayer<PointLayer>();
                                }
                                else
                                {
                                    UIMgr.Instance.ShowLayer<MergeLayer>();
                                }
                                GameInfo.Instance.HideEndless();
                            });
                        }
                        else
                        {
                            UIMgr.Instance.CollectCoin(_diamond, diamondPos, 10, diaNum * 2, 1, () =>
                            {
                                Debug.LogError("收集完毕...");
                                BoxPool._instance.DesObjAll();
                                RoadPool._instance.DesObjAll();

                                PlayerControl._instance.Init();
                                GameInfo.Instance.isPlaying = false;

                                btn.GetComponent<Button>().enabled = true;

                                if (GameInfo.Instance._gameMode == GameMode.Checkpoint && AppData.Instance.CurrentPoint == 0)
                                {
                                    UIMgr.Instance.ShowLayer<MergeLayer>();
                                    GameInfo.Instance._gameMode = GameMode.Checkpoint;
                                    UIMgr.Instance.ShowLayer<PointLayer>();
                                }
                                else
                                {
                                    UIMgr.Instance.ShowLayer<MergeLayer>();
                                }
                                GameInfo.Instance.HideEndless();
                            });
                        }
                    }
                    else
                    {
                        // Goal, JumpGame and Shoot pay doubled diamonds, for example 4 as 8.
                        UIMgr.Instance.CollectCoin(_diamond, diamondPos, 10, diaNum * 2, 1, () =>
                        {
                            Debug.LogError("收集完毕...");
                            BoxPool._instance.DesObjAll();
                            RoadPool._instance.DesObjAll();

                            PlayerControl._instance.Init();
                            GameInfo.Instance.isPlaying = false;

                            btn.GetComponent<Button>().enabled = true;

                            if (GameInfo.Instance._gameMode == GameMode.Checkpoint && AppData.Instance.CurrentPoint == 0)
                            {
                                UIMgr.Instance.ShowLayer<MergeLayer>();
                                GameInfo.Instance._gameMode = GameMode.Checkpoint;
                                UIMgr.Instance.ShowLayer<PointLayer>();
                            }
                            else
                            {
                                UIMgr.Instance.ShowLayer<MergeLayer>();
                            }
                            GameInfo.Instance.HideEndless();
                        });
                    }
                }, () =>
                {
                    GetBtn.enabled = btn.GetComponent<Button>().enabled = true;
                });

                break;

            case "ReturnMainBtn":
                // The reset runs synchronously, so the button is locked only for the length of
                // this call.
                btn.GetComponent<Button>().enabled = false;

                BoxPool._instance.DesObjAll();
                RoadPool._instance.DesObjAll();
                PlayerControl._instance.Init();
                GameInfo.Instance.isPlaying = false;
                UIMgr.Instance.ShowLayer<MergeLayer>();

                btn.GetComponent<Button>().enabled = true;
                break;

            case "AgainBtn":
                // Clears pools and the player first, so StartLevel builds the same mode's current
                // level on an empty scene.
                btn.GetComponent<Button>().enabled = false;

                BoxPool._instance.DesObjAll();
                RoadPool._instance.DesObjAll();
                PlayerControl._instance.Init();
                GameInfo.Instance.isPlaying = false;

                btn.GetComponent<Button>().enabled = true;

                StartLevel();
                break;
        }
    }

    /// <summary>
    /// 开始当前模式的当前关卡：再来一次按钮和关卡界面的关卡格子都从这里开始。
    /// </summary>
    public static void StartLevel()
    {
        if (GameInfo.Instance._gameMode == GameMode.Checkpoint)
        {
            // The level is rebuilt from its config: linear fog 60–110, cleared pools and
            // relive list, and one road piece per configured road name.
            RenderSettings.fogMode = GameInfo.Instance._linear;
            RenderSettings.fogStartDistance = 60f;
            RenderSettings.fogEndDistance = 110f;

            SoundManager.Instance.Play(Enums.SoundId.MusicPoint);

            BoxPool._instance.DesObjAll();
            RoadPool._instance.DesObjAll();
            GameInfo.Instance.DesReliveList();
            // One road piece is created per configured road name for CurrentPoint. endIndex is
            // updated after each piece to the last created index.
            for (int i = 0; i < ConfigManager.Instance.roadNameConfig.GetRoadNameInfo(AppData.Instance.CurrentPoint).roadName.Count; i++)
            {
                RoadPool._instance.CreatePointRoad(i);
                RoadPool._instance.endIndex = RoadPool._instance.createRoadList.Count - 1;
            }
            GameInfo.Instance.HideAI();
            GameInfo.Instance.HideGoal();
            GameInfo.Instance.ShowPoint();
            // SceneIndex picks the road texture, fog colour and camera background, then advances
            // and wraps after 6. For example, 6 becomes 7 and then 0, so each start moves on to
            // the next of seven looks, and indices 0–6 must exist in both lists.
            RoadPool._instance.NewRoadMat.mainTexture = RoadPool._instance.NewRoadTexture[AppData.Instance.SceneIndex];
            RenderSettings.fogColor = RoadPool._instance.fogColorList[AppData.Instance.SceneIndex];
            GameInfo.Instance.MainCamera.backgroundColor = RoadPool._instance.fogColorList[AppData.Instance.SceneIndex];
            AppData.Instance.SceneIndex++;
            if (AppData.Instance.SceneIndex >= 7)
            {
                AppData.Instance.SceneIndex = 0;
            }
            GameInfo.Instance.isPlaying = true;
            UIMgr.Instance.ShowLayer<MainLayer>();
        }
        else if (GameInfo.Instance._gameMode == GameMode.Goal)
        {
            GameInfo.Instance._gameMode = GameMode.Goal;

            SoundManager.Instance.Play(Enums.SoundId.MusicMerge);
            SoundManager.Instance.PauseBG();

            GameInfo.Instance.HideAI();
            GameInfo.Instance.HidePoint();
            GameInfo.Instance.ShowGoal();
            GameInfo.Instance.isPlaying = true;

            GoalPool._instance.DesObjAll();
            GoalControl._instance.Init();
            RenderSettings.fogMode = GameInfo.Instance._linear;
            RenderSettings.fogColor = new Color(176.0f / 255.0f, 186.0f / 255.0f, 200.0f / 255.0f, 1.0f);
            RenderSettings.fogStartDistance = 20f;
            RenderSettings.fogEndDistance = 1500f;

            // Logs the zero-star slot of the level's block of four ids. For example, id 1 logs 236
            // here, and CheckStar later logs 237–239.
            SDKTool._instan.UMStatistics(232 + AppData.Instance.GoalCurrentID * 4, "开始左右灌篮第" + (AppData.Instance.GoalCurrentID + 1) + "关");

            //更换背景
            GameInfo.Instance._goalBG.sprite = GameInfo.Instance._bgList[AppData.Instance.GoalCurrentID];

            //关闭背景
            for (int i = 0; i < GameInfo.Instance.bgObjList.Count; i++)
            {
                if (i == AppData.Instance.GoalCurrentID)
                {
                    GameInfo.Instance.bgObjList[i].SetActive(true);
                }
                else
                {
                    GameInfo.Instance.bgObjList[i].SetActive(false);
                }
            }
            // Levels 0–2 get their own music and fog. Any other id keeps the default fog set above
            // and plays no level music here.
            switch (AppData.Instance.GoalCurrentID)
            {
                case 0:
                    SoundManager.Instance.Play(Enums.SoundId.MusicGoal_3);
                    RenderSettings.fogMode = GameInfo.Instance._linear;
                    RenderSettings.fogColor = new Color(176.0f / 255.0f, 186.0f / 255.0f, 200.0f / 255.0f, 1.0f);
                    RenderSettings.fogStartDistance = 20f;
                    RenderSettings.fogEndDistance = 1500f;
                    break;
                case 1:
                    SoundManager.Instance.Play(Enums.SoundId.MusicGoal_2);
                    RenderSettings.fogMode = GameInfo.Instance._linear;
                    RenderSettings.fogColor = new Color(212f / 255.0f, 186.0f / 255.0f, 173.0f / 255.0f, 132.0f / 255.0f);
                    RenderSettings.fogStartDistance = 20f;
                    RenderSettings.fogEndDistance = 3000f;
                    break;
                case 2:
                    SoundManager.Instance.Play(Enums.SoundId.MusicGoal_1);
                    RenderSettings.fogMode = GameInfo.Instance._linear;
                    RenderSettings.fogColor = new Color(183f / 255.0f, 212f / 255.0f, 173.0f / 255.0f, 1.0f);
                    RenderSettings.fogStartDistance = 20f;
                    RenderSettings.fogEndDistance = 1500f;
                    break;
                default:
                    break;
            }

            SoundManager.Instance.PauseBG();
            GoalControl._instance.GetNum();
            //播放谱面
            Koreographer.Instance.ClearEventRegister();
            //解除绑定
            Koreographer.Instance.UnregisterForAllEvents(GoalControl._instance.musicPlayer);
            // Registrations are cleared before the event id "GoalPlayer" plus the level id, for
            // example GoalPlayer2, is bound to LaunchBall. The clearing keeps an earlier level's
            // events from firing as well.
            Koreographer.Instance.RegisterForEvents("GoalPlayer" + AppData.Instance.GoalCurrentID.ToString(), GoalControl._instance.LaunchBall);
            // Loads the level's koreography from sample 0 with autoplay and stops it at once, so
            // the song is ready but silent until it is started.
            GoalControl._instance.musicPlayer.LoadSong(GameInfo.Instance._koreographyList[AppData.Instance.GoalCurrentID], 0, true);
            GoalControl._instance.musicPlayer.Stop();
            UIMgr.Instance.ShowLayer<GoalRunLayer>();
        }
        else if (GameInfo.Instance._gameMode == GameMode.EndlessGame)
        {
            SDKTool._instan.UMStatistics(248, "开始左右滑球");

            GameInfo.Instance.HideAI();
            GameInfo.Instance.HidePoint();
            GameInfo.Instance.HideGoal();
            SoundManager.Instance.PauseBG();

            // Endless uses exponential-squared fog with density 0.023 and colour index 8, so
            // fogColorList needs at least nine entries.
            RenderSettings.fogMode = GameInfo.Instance._exponentialSquared;
            RenderSettings.fogColor = RoadPool._instance.fogColorList[8];
            RenderSettings.fogDensity = 0.023f;

            GameInfo.Instance._gameMode = GameMode.EndlessGame;
            GameInfo.Instance.EndlessPlayer();
            UIMgr.Instance.ShowLayer<GoalRunLayer>();
        }
        else if (GameInfo.Instance._gameMode == GameMode.JumpGame)
        {
            GameInfo.Instance._gameMode = GameMode.JumpGame;
            SoundManager.Instance.PauseBG();
            GameInfo.Instance.ChangeBg();
            GameInfo.Instance.HideEndless();
            JumpBallInfo._instance.Init();

            // Logs the zero-star slot of the jump level's block, matching the 255 + id × 4 base
            // that CheckStar adds stars to.
            SDKTool._instan.UMStatistics(255 + AppData.Instance.jumpCheckpointId * 4, "左右弹球开始第" + (AppData.Instance.jumpCheckpointId + 1).ToString() + "关");

            GameInfo.Instance.ShowJumpGame();
            UIMgr.Instance.ShowLayer<GoalRunLayer>();
        }
    }
}
