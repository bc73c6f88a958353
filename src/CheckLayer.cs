/*
 * Runs the mode-selection screen. Each OnShow fills in the skill count, money, current ball name,
 * magnet range, skin strip and level bar. It then decides, for each of four modes, whether to keep
 * the lock, play the unlock animation or hide the lock. Update rewrites the currency texts every
 * frame from UserData and AppData. OnBtnListener receives clicks by GameObject name and either
 * switches game mode, sets fog and opens the next layer, or shows a rewarded ad whose callback
 * grants the reward. Unlock state lives in the AppData isLock flags, which both OnShow and the ad
 * callbacks set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

// 检查画面
public class CheckLayer : BaseLayer
{
    /// <summary>
    /// Assigned in Awake, so it refers to whichever CheckLayer awoke last; other code reaches the
    /// layer through it.
    /// </summary>
    public static CheckLayer _instance;

    [Header("显示红包金额")]
    public Text myMoney;
    [Header("红包攻略")]
    public GameObject _HongbaoTipUI;

    [Header("红包按钮")]
    public Button hongbaoBtn;
    [Header("红包攻略按钮")]
    public Button hongbaoTipBtn;
    [Header("教学")]
    public GameObject TeachUI;
    [Header("左右滑球锁")]
    public Animation endlessSuo;
    [Header("左右滑球解锁特效")]
    public GameObject jiesuo1;
    [Header("左右滑球解锁按钮")]
    public Button AdBtn1;

    [Header("左右灌篮锁")]
    public Animation goalSuo;
    [Header("左右灌篮解锁特效")]
    public GameObject jiesuo2;
    [Header("左右灌篮解锁按钮")]
    public Button AdBtn2;

    [Header("左右弹球锁")]
    public Animation jumpSuo;
    [Header("左右弹球解锁特效")]
    public GameObject jiesuo3;
    [Header("左右弹球解锁按钮")]
    public Button AdBtn3;

    [Header("疯狂碰碰球锁")]
    public Animation warSuo;
    [Header("疯狂碰碰球解锁特效")]
    public GameObject jiesuo4;
    [Header("疯狂碰碰球解锁按钮")]
    public Button AdBtn4;

    [Header("滑动条适配")]
    public RectTransform rect;
    /// <summary>
    /// Each OnShow tweens its offsetMax.y from 200 to 0, sliding the scroll content into place.
    /// </summary>
    public RectTransform content;

    [Header("等级")]
    public Text Lv;
    [Header("经验值")]
    public Image exp_Slider;
    [Header("金币")]
    public Text coinT;
    [Header("收益速度")]
    public Text speedT;
    [Header("爱心")]
    public Text xinT;
    [Header("钻石")]
    public Text diaT;
    [Header("大招")]
    public Text propT;

    [Header("皮肤预制")]
    public GameObject skinInfo;
    [Header("创建皮肤父节点")]
    public Transform skinParent;
    [Header("第一个与最后一个创建的空对象")]
    public GameObject kongSkin;
    [Header("存储创建的皮肤预制")]
    public List<GameObject> skinInfoList;
    [Header("主界面皮肤名字显示")]
    public Text skinName;

    [Header("主界面磁力范围显示")]
    public Text ciliT;
    [Header("技能数量")]
    public Text skillNum;
    [Header("获得技能特效")]
    public ParticleSystem hecheng_tank;

    // Use this for initialization
    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        // Long screens get a taller scroll viewport, 980 units instead of 770; the width is 720
        // either way.
        if (MonoSingleton<App>.Instance.longScreen)
        {
            rect.sizeDelta = new Vector2(720, 980);
        }
        else
        {
            rect.sizeDelta = new Vector2(720, 770);
        }
    }

    public override void OnShow(object obj)
    {
        skillNum.text = AppData.Instance.skillNum.ToString();
        myMoney.text = AppData.Instance.AllMoney.ToString() + "元";

        //显示红包是否已经领过
        if (AppData.Instance.hbCheck == "0")
        {
            // Only the exact string "0" shows the red-packet button and its tip button; any other
            // value, null included, hides both.
            hongbaoBtn.gameObject.SetActive(true);
            hongbaoTipBtn.gameObject.SetActive(true);
        }
        else
        {
            hongbaoBtn.gameObject.SetActive(false);
            hongbaoTipBtn.gameObject.SetActive(false);
        }

        _HongbaoTipUI.SetActive(false);//关闭红包攻略界面

        jiesuo1.SetActive(false);//左右滑球解锁特效隐藏
        jiesuo2.SetActive(false);//左右灌篮解锁特效隐藏
        TeachUI.SetActive(false);//教学隐藏
        base.OnShow(obj);
        // The content starts 200 units off and the tween brings it back to 0 over 0.6 s;
        // Math.Floor keeps each step on a whole unit, so a tween value of 137.8 sets 137.
        content.offsetMax = new Vector2(0, 200);//使滑动条下移
        Sequence sq = DOTween.Sequence();
        sq.Append(DOTween.To(value =>
        {
            double num = Math.Floor(value);
            content.offsetMax = new Vector2(0, (float)num);
        }, 200, 0f, 0.6f));
        sq.AppendCallback(() =>
        {
           
        });
       
        // curTank is 1-based, so ball 1 reads name index 0.
        skinName.text = UserData._instance.ballInfoNames[AppData.Instance.curTank - 1];
        // Magnet range is the hypotenuse of (0.68 + 0.05 × curTank) and 0.75, times 100 and
        // truncated. curTank 1 gives sqrt(0.5329 + 0.5625) ≈ 1.0466, shown as 104; curTank 4 gives
        // sqrt(0.7744 + 0.5625) ≈ 1.1563, shown as 115.
        int cili = (int)(Mathf.Pow(Mathf.Pow(0.68f + 0.05f * AppData.Instance.curTank, 2) + Mathf.Pow(0.75f, 2), 0.5f) * 100);
        ciliT.text = "磁力范围:" + cili.ToString();

        // Builds the strip on the first show and only refreshes it on later shows.
        CreateOrFreshSkin();

        //玩家的等级
        Lv.text = UserData._instance.MyLevel.ToString();
        // Casting currentExp to float first makes the division fractional, so 30 of 120 fills a
        // quarter of the bar.
        exp_Slider.fillAmount = (float)UserData._instance.currentExp / UserData._instance.upExp;
        //解锁左右滑球
        if (!AppData.Instance.isLockEndless && AppData.Instance.MaxBallLv >= 5)
        {
            // Each of the four mode blocks has three states. If the flag is false and MaxBallLv
            // has reached the block's threshold (5, 6, 7, 8), the unlock animation plays now and
            // the flag is set when it ends. If the flag is true, lock and button are hidden.
            // Otherwise lock and ad button stay. This first block unlocks at level 5 without an
            // ad.
            jiesuo1.SetActive(false);
            Debug.LogError("解锁1...");
            AdBtn1.gameObject.SetActive(true);
            endlessSuo.gameObject.SetActive(true);
            endlessSuo.Play("mainJiesuo");
            // The coroutine runs on this layer rather than on GameInfo, so OnDisable can cancel
            // it; a cancelled run leaves the flag false, and the next show replays the animation
            // while MaxBallLv still meets the threshold.
            StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(endlessSuo, "mainJiesuo", () =>
            {
                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Jiesuo);
                jiesuo1.SetActive(true);
                // The flag is set only once the animation ends, so the next OnShow takes the
                // hidden-lock branch.
                AppData.Instance.isLockEndless = true;
                endlessSuo.gameObject.SetActive(false);
                AdBtn1.gameObject.SetActive(false);
            }));
        }
        else if (AppData.Instance.isLockEndless)
        {
            jiesuo1.SetActive(false);
            endlessSuo.gameObject.SetActive(false);
            AdBtn1.gameObject.SetActive(false);
        }
        else
        {
            // Below the threshold with no unlock yet, the lock stays and the ad button offers the
            // ad route through OnBtnListener.
            jiesuo1.SetActive(false);
            endlessSuo.gameObject.SetActive(true);
            AdBtn1.gameObject.SetActive(true);
        }

        //解锁左右灌篮
        if (!AppData.Instance.isLockGoal && AppData.Instance.MaxBallLv >= 6)
        {
            // Same three-state pattern for the goal mode, with threshold 6.
            jiesuo2.SetActive(false);
            Debug.LogError("解锁2...");
            AdBtn2.gameObject.SetActive(true);
            goalSuo.gameObject.SetActive(true);
            goalSuo.Play("mainJiesuo");
            StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(goalSuo, "mainJiesuo", () =>
            {
                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Jiesuo);
                jiesuo2.SetActive(true);
                AppData.Instance.isLockGoal = true;
                goalSuo.gameObject.SetActive(false);
                AdBtn2.gameObject.SetActive(false);
            }));
        }
        else if (AppData.Instance.isLockGoal)
        {
            jiesuo2.SetActive(false);
            goalSuo.gameObject.SetActive(false);
            AdBtn2.gameObject.SetActive(false);
        }
        else
        {
            jiesuo2.SetActive(false);
            goalSuo.gameObject.SetActive(true);
            AdBtn2.gameObject.SetActive(true);
        }

        //解锁左右弹球
        if (!AppData.Instance.isLockJump && AppData.Instance.MaxBallLv >= 7)
        {
            // Same pattern for the jump mode, with threshold 7.
            jiesuo3.SetActive(false);
            Debug.LogError("解锁3...");
            AdBtn3.gameObject.SetActive(true);
            jumpSuo.gameObject.SetActive(true);
            jumpSuo.Play("mainJiesuo");
            StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(jumpSuo, "mainJiesuo", () =>
            {
                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Jiesuo);
                jiesuo3.SetActive(true);
                AppData.Instance.isLockJump = true;
                jumpSuo.gameObject.SetActive(false);
                AdBtn3.gameObject.SetActive(false);
            }));
        }
        else if (AppData.Instance.isLockJump)
        {
            jiesuo3.SetActive(false);
            jumpSuo.gameObject.SetActive(false);
            AdBtn3.gameObject.SetActive(false);
        }
        else
        {
            jiesuo3.SetActive(false);
            jumpSuo.gameObject.SetActive(true);
            AdBtn3.gameObject.SetActive(true);
        }

        //解锁疯狂碰碰球
        if (!AppData.Instance.isLockWar && AppData.Instance.MaxBallLv >= 8)
        {
            // Same pattern for the war mode, with threshold 8.
            jiesuo4.SetActive(false);
            Debug.LogError("解锁4...");
            AdBtn4.gameObject.SetActive(true);
            warSuo.gameObject.SetActive(true);
            warSuo.Play("mainJiesuo");
            StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(warSuo, "mainJiesuo", () =>
            {
                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Jiesuo);
                jiesuo4.SetActive(true);
                AppData.Instance.isLockWar = true;
                warSuo.gameObject.SetActive(false);
                AdBtn4.gameObject.SetActive(false);
            }));
        }
        else if (AppData.Instance.isLockWar)
        {
            jiesuo4.SetActive(false);
            warSuo.gameObject.SetActive(false);
            AdBtn4.gameObject.SetActive(false);
        }
        else
        {
            jiesuo4.SetActive(false);
            warSuo.gameObject.SetActive(true);
            AdBtn4.gameObject.SetActive(true);
        }

       
        //教学
        if (GameData._instance.GetInt("TeachMergeTimes", 0) == 0 && AppData.Instance.MaxBallLv == 1)
        {
            // Shown only to a player with no recorded merges (TeachMergeTimes reads 0, the default
            // when unset) whose best ball is still level 1.
            TeachUI.SetActive(true);

        }
    }

    /// <summary>
    /// Stops the unlock callbacks of OnShow still waiting on their animation, so none of them fire
    /// while the layer is hidden; the next OnShow plays them again.
    /// </summary>
    void OnDisable()
    {
        StopAllCoroutines();
    }

    public void CreateOrFreshSkin()//创建皮肤图标信息
    {
        // An empty parent marks the first build; once children exist, the objects already in
        // skinInfoList are reused and only their visuals are reset.
        if (skinParent.childCount == 0)//第一次创建
        {
            skinInfoList.Clear();
            skinInfoList = new List<GameObject>();

            // The leading spacer takes index 0, shifting the skin for loop index j to list index j
            // + 1.
            GameObject kong1 = Instantiate(kongSkin, skinParent);
            skinInfoList.Add(kong1);

            // Exactly 30 skins are made, so ballInfoSprites must hold at least 30 sprites.
            for (int j = 0; j < 30; j++)
            {
                GameObject skinObj = Instantiate(skinInfo, skinParent);
                SkinInfo si = skinObj.GetComponent<SkinInfo>();

                // Each skin is first reset to normal size, white, unlocked and unselected, then
                // the two checks below override those values.
                si.info.localScale = new Vector3(1, 1, 1);

                si.skin.sprite = UserData._instance.ballInfoSprites[j];
                si.skin.color = Color.white;
                si.suo.SetActive(false);
                si.choose.SetActive(false);

                // Loop index j is ball level j + 1. With MaxBallLv 5, indices 0 to 4 are white and
                // unlocked, and 5 onward are black with the lock shown.
                if (AppData.Instance.MaxBallLv >= j + 1)
                {
                    si.skin.color = Color.white;
                    si.suo.SetActive(false);
                }
                else
                {
                    si.skin.color = Color.black;
                    si.suo.SetActive(true);
                }
                // The current ball is scaled to 1.6 and marked chosen; with curTank 3 that is loop
                // index 2.
                if (AppData.Instance.curTank == j + 1)
                {
                    si.info.localScale = new Vector3(1.6f, 1.6f, 1.6f);
                    si.choose.SetActive(true);
                }

                skinInfoList.Add(skinObj);
            }
            GameObject kong2 = Instantiate(kongSkin, skinParent);
            skinInfoList.Add(kong2);
        }
        else//后面刷新数据
        {
            // Skips both spacers; here list index j is ball level j, so the MaxBallLv and curTank
            // tests use j directly instead of j + 1.
            for (int j = 1; j < skinInfoList.Count - 1; j++)
            {
                SkinInfo si2 = skinInfoList[j].GetComponent<SkinInfo>();

                si2.info.localScale = new Vector3(1, 1, 1);
                si2.skin.sprite = UserData._instance.ballInfoSprites[j - 1];
                si2.skin.color = Color.white;
                si2.suo.SetActive(false);
                si2.choose.SetActive(false);

                if (AppData.Instance.MaxBallLv >= j)
                {
                    si2.skin.color = Color.white;
                    si2.suo.SetActive(false);
                }
                else
                {
                    si2.skin.color = Color.black;
                    si2.suo.SetActive(true);
                }
                if (AppData.Instance.curTank == j)
                {
                    si2.info.localScale = new Vector3(1.6f, 1.6f, 1.6f);
                    si2.choose.SetActive(true);
                }
            }
        }
    }

    void Update()
    {
        // All five texts are rewritten every frame, so values changed elsewhere appear without
        // explicit refresh calls; SetNumGUI formats each number for display.
        coinT.text = UserData._instance.SetNumGUI(UserData._instance.CoinNum);
        speedT.text = UserData._instance.SetNumGUI(UserData._instance.getSpeed) + "/秒";
        xinT.text = UserData._instance.SetNumGUI(UserData._instance._xinNum);
        diaT.text = UserData._instance.SetNumGUI(UserData._instance.DiamondNum);
        propT.text = UserData._instance.SetNumGUI(AppData.Instance.R_propNum);//大招
    }

    public void OnBtnListener(GameObject btn)
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn);
        // Dispatch is by the clicked object's name, so a renamed button in the scene silently
        // loses its action; the click sound plays first, even for an unmatched name.
        switch (btn.name)
        {
            case "AdBtn1":
                // Everything inside the callback runs only when the ad reports completion. The
                // lock animation then plays and the unlock is saved when it ends; the listener
                // runs on GameInfo, so leaving the layer meanwhile does not stop it.
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "AD_UNIT_ID_UNLOCK", () =>
                {
                    AdBtn1.gameObject.SetActive(false);
                    endlessSuo.gameObject.SetActive(true);
                    endlessSuo.Play("mainJiesuo");
                    MonoSingleton<GameInfo>.Instance.StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(endlessSuo, "mainJiesuo", () =>
                    {
                        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Jiesuo);
                        jiesuo1.SetActive(true);
                        AppData.Instance.isLockEndless = true;
                        endlessSuo.gameObject.SetActive(false);
                        AdBtn1.gameObject.SetActive(false);
                    }));
                });

                break;
            case "AdBtn2":
                // Same ad-then-animation flow as AdBtn1, for the goal mode.
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "AD_UNIT_ID_UNLOCK", () =>
                {
                    AdBtn2.gameObject.SetActive(false);
                    goalSuo.gameObject.SetActive(true);
                    goalSuo.Play("mainJiesuo");
                    MonoSingleton<GameInfo>.Instance.StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(goalSuo, "mainJiesuo", () =>
                    {
                        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Jiesuo);
                        jiesuo2.SetActive(true);
                        AppData.Instance.isLockGoal = true;
                        goalSuo.gameObject.SetActive(false);
                        AdBtn2.gameObject.SetActive(false);
                    }));
                });
                break;
            case "AdBtn3":
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "AD_UNIT_ID_UNLOCK", () =>
                {
                    AdBtn3.gameObject.SetActive(false);
                    jumpSuo.gameObject.SetActive(true);
                    jumpSuo.Play("mainJiesuo");
                    MonoSingleton<GameInfo>.Instance.StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(jumpSuo, "mainJiesuo", () =>
                    {
                        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Jiesuo);
                        jiesuo3.SetActive(true);
                        AppData.Instance.isLockJump = true;
                        jumpSuo.gameObject.SetActive(false);
                        AdBtn3.gameObject.SetActive(false);
                    }));
                });
                break;
            case "AdBtn4":
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "AD_UNIT_ID_UNLOCK", () =>
                {
                    AdBtn4.gameObject.SetActive(false);
                    warSuo.gameObject.SetActive(true);
                    warSuo.Play("mainJiesuo");
                    MonoSingleton<GameInfo>.Instance.StartCoroutine(MonoSingleton<GameInfo>.Instance.AnimListener(warSuo, "mainJiesuo", () =>
                    {
                        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Jiesuo);
                        jiesuo4.SetActive(true);
                        AppData.Instance.isLockWar = true;
                        warSuo.gameObject.SetActive(false);
                        AdBtn4.gameObject.SetActive(false);
                    }));
                });
                break;
            case "ReturnMergeBtn":
                MonoSingleton<UIMgr>.Instance.ShowLayer<MergeLayer>();
                break;
            case "CheckPointBtn":
                // Checkpoint only shortens the fog end distance to 110 and leaves the other fog
                // settings as they were.
                RenderSettings.fogEndDistance = 110;
                MonoSingleton<GameInfo>.Instance._gameMode = GameMode.Checkpoint;
                MonoSingleton<UIMgr>.Instance.ShowLayer<PointLayer>();
                break;
            case "GoalGameBtn":
                MonoSingleton<GameInfo>.Instance._gameMode = GameMode.Goal;
                // Goal mode hides the AI and points, shows the goal scene, clears the goal pool
                // and reinitialises GoalControl before switching layer; fog is linear from 20 to
                // 1500.
                MonoSingleton<SoundManager>.Instance.PauseBG();
                MonoSingleton<GameInfo>.Instance.HideAI();
                MonoSingleton<GameInfo>.Instance.HidePoint();
                MonoSingleton<GameInfo>.Instance.ShowGoal();
                MonoSingleton<GameInfo>.Instance.isPlaying = true;
                GoalPool._instance.DesObjAll();
                GoalControl._instance.Init();
                RenderSettings.fogMode = MonoSingleton<GameInfo>.Instance._linear;
                RenderSettings.fogColor = new Color(176f / 255f, 186f / 255f, 200f / 255f, 255f / 255f);
                RenderSettings.fogStartDistance = 20;
                RenderSettings.fogEndDistance = 1500;
                MonoSingleton<UIMgr>.Instance.ShowLayer<PointLayer>();
                break;
            case "EndlessGameBtn":
                SDKTool._instan.UMStatistics(248, "开始左右滑球");
                MonoSingleton<GameInfo>.Instance.HideAI();
                MonoSingleton<GameInfo>.Instance.HidePoint();
                MonoSingleton<GameInfo>.Instance.HideGoal();
                MonoSingleton<SoundManager>.Instance.PauseBG();
                // Uses exponential-squared fog at density 0.023 with colour entry 8; fog start and
                // end distances do not apply in this mode.
                RenderSettings.fogMode = MonoSingleton<GameInfo>.Instance._exponentialSquared;
                RenderSettings.fogColor = RoadPool._instance.fogColorList[8];
                RenderSettings.fogDensity = 0.023f;
                MonoSingleton<GameInfo>.Instance._gameMode = GameMode.EndlessGame;
                MonoSingleton<GameInfo>.Instance.EndlessPlayer();
                MonoSingleton<UIMgr>.Instance.ShowLayer<GoalRunLayer>();
                break;
            case "JumpGameBtn":
                // Null-checked because JumpBallInfo may not exist yet; clears its jumping state
                // before the mode starts.
                if(JumpBallInfo._instance != null)
                {
                    JumpBallInfo._instance.jumpIng = false;
                }
                MonoSingleton<GameInfo>.Instance._gameMode = GameMode.JumpGame;
                MonoSingleton<SoundManager>.Instance.PauseBG();
                MonoSingleton<GameInfo>.Instance.ChangeBg();
                MonoSingleton<UIMgr>.Instance.ShowLayer<PointLayer>();
                break;
            case "WarGameBtn":
                RenderSettings.fogEndDistance = 110;
                SDKTool._instan.UMStatistics(129, "竞技模式开始游戏次数");
                MonoSingleton<GameInfo>.Instance._gameMode = GameMode.WarMode;
                MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.MusicWar);
                RenderSettings.fogColor = RoadPool._instance.fogColorList[1];

                // Boxes and roads are cleared first, so only the newly chosen road is present.
                BoxPool._instance.DesObjAll();
                RoadPool._instance.DesObjAll();
                // warID cycles the road layouts 0, 1, 2. warID 4 gives 4 % 3 = 1, builds layout 1
                // and becomes 5, so the next match uses layout 2.
                if (RoadPool._instance.warID % 3 == 0)
                {
                    RoadPool._instance.CreateOne(RoadPool._instance.transform, 0, false);
                }
                else if (RoadPool._instance.warID % 3 == 1)
                {
                    RoadPool._instance.CreateOne(RoadPool._instance.transform, 1, false);
                }
                else
                {
                    RoadPool._instance.CreateOne(RoadPool._instance.transform, 2, false);
                }
                RoadPool._instance.warID++;
                MonoSingleton<GameInfo>.Instance.ShowPoint();
                MonoSingleton<GameInfo>.Instance.ShowAI();
                MonoSingleton<UIMgr>.Instance.ShowLayer<MatchLayer>();
                break;
            case "StartShootBtn":
                // Shoot mode shares Goal's fog setup and pool clear, but initialises ShootPlayer
                // and opens GoalRunLayer.
                MonoSingleton<GameInfo>.Instance._gameMode = GameMode.Shoot;
                MonoSingleton<GameInfo>.Instance.isPlaying = true;
                MonoSingleton<SoundManager>.Instance.PauseBG();
                MonoSingleton<GameInfo>.Instance.ShowShoot();
                GoalPool._instance.DesObjAll();
                ShootPlayer._instance.Init();
                RenderSettings.fogMode = MonoSingleton<GameInfo>.Instance._linear;
                RenderSettings.fogColor = new Color(176f / 255f, 186f / 255f, 200f / 255f, 255f / 255f);
                RenderSettings.fogStartDistance = 20;
                RenderSettings.fogEndDistance = 1500;
                MonoSingleton<UIMgr>.Instance.ShowLayer<GoalRunLayer>();
                break;
            case "R_propBtn":
                SDKTool._instan.UMStatistics(246, "滑球大招主界面广告获得");
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "AD_UNIT_ID_PROP", () =>
                {
                    // This reward and the heart reward each increment getADTimes_5 and _GetADTimes
                    // and refresh MergeLayer's daily and achievement counters; AdSkillBack
                    // increments only getADTimes_5.
                    AppData.Instance.getADTimes_5 += 1;
                    MergeLayer._instance.RefreshDailyMaskNum();
                    MergeLayer._instance.RefreshAchieveNum();
                    AppData.Instance._GetADTimes += 1;
                    // The dialog is then set to show only R_prop and R_obj, with addNum 1 and the
                    // label for one invincible ultimate.
                    MonoSingleton<UIMgr>.Instance.ShowDlg<OpenBoxDlg>();
                    OpenBoxDlg._instance.getButtonShow.text = "领取";
                    OpenBoxDlg._instance.addNum = 1;
                    OpenBoxDlg._instance.isThreeShow = true;
                    OpenBoxDlg._instance.RewardT.text = "无敌大招1";
                    OpenBoxDlg._instance.Skin.SetActive(false);
                    OpenBoxDlg._instance.Prop_Feidie.SetActive(false);
                    OpenBoxDlg._instance.Prop_Hudun.SetActive(false);
                    OpenBoxDlg._instance.Ball.SetActive(false);
                    OpenBoxDlg._instance.Coin.SetActive(false);
                    OpenBoxDlg._instance.Xin.SetActive(false);
                    OpenBoxDlg._instance.R_prop.SetActive(true);
                    OpenBoxDlg._instance.R_obj.SetActive(true);
                    foreach (var obj in OpenBoxDlg._instance.OtherObj)
                    {
                        obj.SetActive(false);
                    }
                });
                break;
            case "PeopleBtn":
                MonoSingleton<UIMgr>.Instance.ShowDlg<PeopleDlg>();
                break;
            case "TailBtn":
                MonoSingleton<UIMgr>.Instance.ShowDlg<SkinDlg>();
                break;
            case "XinBtn":
                SDKTool._instan.UMStatistics(135, "玩法选择爱心广告点击次数");
                SDKTool._instan.ShowAd(AdType.Video.ToString(), "AD_UNIT_ID_XIN", () =>
                {
                    AppData.Instance.getADTimes_5 += 1;
                    MergeLayer._instance.RefreshDailyMaskNum();
                    MergeLayer._instance.RefreshAchieveNum();
                    AppData.Instance._GetADTimes += 1;
                    // The heart reward flies from the clicked button toward UIMgr's xinEnd, and
                    // getXinNum counts each heart gained this way.
                    MonoSingleton<UIMgr>.Instance.CollectCoin(btn.transform, MonoSingleton<UIMgr>.Instance.xinEnd, 2, 2, 2, null);
                    AppData.Instance.getXinNum++;
                });
                break;
            case "SkillAdBtn":
                SDKTool._instan.UMStatistics(17, "主界面视频获得大招使用次数");
                // Logs the click, then defers to AddSkill, which makes the ad call.
                AddSkill();
                break;
            case "HongbaoBtn":
                MonoSingleton<UIMgr>.Instance.ShowDlg<HongbaoDlg>();
                break;
            case "TipBtn":
                _HongbaoTipUI.SetActive(true);
                break;
        }
    }

    public void AddSkill()
    {
        // Nothing changes unless the ad reports completion and runs this callback.
        SDKTool._instan.ShowAd(AdType.Video.ToString(), "AD_UNIT_ID_SKILL", () =>
        {
            AdSkillBack();
        });
    }

    void AdSkillBack()
    {
        // Plays the pickup particle and adds one skill, updating the skillNum text at once rather
        // than waiting for the next OnShow.
        hecheng_tank.gameObject.SetActive(true);
        hecheng_tank.Play();
        AppData.Instance.getADTimes_5 += 1;
        MergeLayer._instance.RefreshDailyMaskNum();
        MergeLayer._instance.RefreshAchieveNum();
        AppData.Instance.skillNum += 1;
        skillNum.text = AppData.Instance.skillNum.ToString();
    }
}
