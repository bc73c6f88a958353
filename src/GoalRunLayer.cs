/*
 * Runs the in-game HUD for the dunk (Goal), EndlessGame, JumpGame and Shoot modes, always
 * branching on GameInfo.Instance._gameMode. OnShow resets the widgets and picks the panels for the
 * current mode. Update then refreshes coins, endless distance and jump progress every frame, and
 * ends the Goal mode's forward-music window after 80 frames. StartGoal, StartEndless, StartJump
 * and PlayReadyAnim all play the same "readyAnima" clip and do their mode's setup in the callback
 * given to AnimListener, so play begins only when the clip finishes. OnBtnListener routes buttons
 * by GameObject name, and SkillClick with UseSkill spends a skill charge in endless mode.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Groups the jump-mode widgets into one Inspector block; jumpNum is the count that Update
/// displays, and it is never raised above UserData._instance.jumpNum.
/// </summary>
[Serializable]
public class JumpInfo2
{
    [Header("跳跃模式UI节点")]
    public GameObject jumpInfoObj;

    [Header("本关要跳跃的次数显示")]
    public Text jumpAllNumT;

    [Header("本关已经跳跃的次数显示")]
    public Text jumpNumT;

    [Header("本关跳跃的次数")]
    public int jumpNum = 1;

}

//射球的运行逻辑（灌篮模式）
public class GoalRunLayer : BaseLayer
{
    /// <summary>
    /// Set in Awake; the Start methods and other classes reach the layer through it.
    /// </summary>
    public static GoalRunLayer _instance;
    [Header("灌篮教学关")]
    public GameObject GoalTeachUI;

    [Header("灌篮模式时间进度条")]
    public Image T_slider;

    /// <summary>
    /// After OnShow this refers to either _lose3List or _lose5List; PlayReadyAnim hides its entries
    /// on revive.
    /// </summary>
    [Header("失误显示")]
    public List<GameObject> _loseList;

    [Header("3次失误父节点")]
    public GameObject Lose3;

    [Header("三次失误显示")]
    public List<GameObject> _lose3List;

    [Header("5次失误父节点")]
    public GameObject Lose5;

    [Header("五次失误显示")]
    public List<GameObject> _lose5List;

    [Header("连续空心球特效")]
    public GameObject _perfectEffect;

    [Header("赞叹动画")]
    public GameObject praiseAnima;
    [Header("赞叹")]
    public Image Praise;
    [Header("赞叹列表")]
    public List<Sprite> praiseList;

    [Header("手指引导")]
    public GameObject Pinger;

    [Header("暂停UI")]
    public GameObject PauseUI;

    [Header("关卡UI")]
    public GameObject goalGameUI;

    [Header("无尽关UI")]
    public GameObject endlessGameUI;

    [Header("无尽模式前近距离与最高纪录的进度条显示")]
    public Slider sliderValue;

    [Header("进度条上面的球")]
    public Image qiu;

    [Header("无尽模式前进距离显示")]
    public Text endlessScore;
    [Header("无尽模式最高分显示")]
    public Text endlessMaxShow;

    [Header("复活ready动画")]
    public Animation readyAnima;

    [Header("大招教学UI")]
    public GameObject R_teachUI;
    [Header("大招教学动画")]
    public Animation R_teachAnima;

    [Header("跳跃模式的信息")]
    public JumpInfo2 jumpInfo2;


    [Header("本局收集的金币")]
    public Text coinNum;
    [Header("钻石")]
    public Text diaNum;

    [Header("爱心")]
    public Text xinNum;

    [Header("无尽模式的大招出场UI动画")]
    public Animation endlessR_Prop;

    [Header("无尽模式下大招场景压暗蒙版")]
    public Image Mengban;

    [Header("大招数量显示")]
    public Text R_propNum;
    //大招按钮
    [Header("大招按钮")]
    public GameObject r_Btn;

    [Header("跳跃模式进度条")]
    public Image jump_Slider;

    [Header("跳跃模式关卡显示")]
    public Text jumpPoint;


    #region 投篮模式
    [Header("投篮模式")]
    public GameObject shootGameUI;

    [Header("投篮模式赞叹语显示")]
    public GameObject shootPraise;

    [Header("投篮模式赞叹语列表")]
    public List<GameObject> praises;
    #endregion

    private void Awake()
    {
        _instance = this;
    }

    public override void OnShow(object obj)
    {
        shootPraise.SetActive(false);

        R_teachAnima.gameObject.SetActive(false);
        R_teachUI.SetActive(false);

        _perfectEffect.SetActive(false);
        praiseAnima.SetActive(false);

        jumpInfo2.jumpInfoObj.SetActive(false);

        readyAnima.gameObject.SetActive(false);
        UserData._instance.getCoinNumOnce = 0;

        // Level 0 of the dunk mode gets the five-miss markers and every other level gets three.
        // For example, GoalCurrentID 0 selects _lose5List and shows Lose5.
        if (AppData.Instance.GoalCurrentID == 0)
        {
            _loseList = _lose5List;
            Lose5.SetActive(true);
            Lose3.SetActive(false);
        }
        else
        {
            _loseList = _lose3List;
            Lose5.SetActive(false);
            Lose3.SetActive(true);
        }

        // Every marker in the chosen set starts hidden.
        for (int i = 0; i < _loseList.Count; i++)
        {
            _loseList[i].SetActive(false);
        }

        GoalTeachUI.SetActive(false);

        base.OnShow(obj);
        T_slider.fillAmount = 0;

        // The displayed skill count comes from AppData here and is rewritten in UseSkill whenever
        // a charge is spent.
        R_propNum.text = AppData.Instance.R_propNum.ToString();


        if (GameInfo.Instance._gameMode == GameMode.Goal)
        {
            shootGameUI.SetActive(false);
            goalGameUI.SetActive(true);
            endlessGameUI.SetActive(false);
            // On level 0 the teaching panel replaces the finger guide; CloseTeachBtn later hides
            // the panel and shows the finger.
            if (AppData.Instance.GoalCurrentID == 0)
            {
                Pinger.SetActive(false);
                GoalTeachUI.SetActive(true);
            }
            else
            {
                Pinger.SetActive(true);
            }
        }
        if (GameInfo.Instance._gameMode == GameMode.EndlessGame)
        {
            shootGameUI.SetActive(false);
            endlessMaxShow.text = AppData.Instance.endlessMax.ToString() + "M";
            endlessScore.text = "0M";
            // curTank is one-based, so curTank 1 picks sprite 0 of ballInfoSprites.
            qiu.sprite = UserData._instance.ballInfoSprites[AppData.Instance.curTank - 1];
            goalGameUI.SetActive(false);
            endlessGameUI.SetActive(true);
            sliderValue.value = 0;
            // With no saved record (endlessMax 0) there is nothing to measure against, so the
            // distance bar stays hidden.
            if (AppData.Instance.endlessMax != 0)
            {
                sliderValue.gameObject.SetActive(true);
            }
            else
            {
                sliderValue.gameObject.SetActive(false);
            }
            Pinger.SetActive(true);
        }
       if (GameInfo.Instance._gameMode == GameMode.JumpGame)
        {
            shootGameUI.SetActive(false);
            jump_Slider.fillAmount = 0;
            // jumpCheckpointId is zero-based and shown one-based, so ID 0 is displayed as "1".
            jumpPoint.text = (AppData.Instance.jumpCheckpointId + 1).ToString();
            jumpInfo2.jumpNum = 1;
            goalGameUI.SetActive(false);
            endlessGameUI.SetActive(false);
            jumpInfo2.jumpInfoObj.SetActive(true);
            // The target is this checkpoint's JumpNum entry in jumpConfig, shown after a slash,
            // for example "/5".
            jumpInfo2.jumpAllNumT.text = "/" + ConfigManager.Instance.jumpConfig._jumpInfo[AppData.Instance.jumpCheckpointId].JumpNum;
            jumpInfo2.jumpNumT.text = "0";
            Pinger.SetActive(true);
        }
        if ( GameInfo.Instance._gameMode == GameMode.Shoot)
        {
            shootGameUI.SetActive(true);
            goalGameUI.SetActive(false);
            endlessGameUI.SetActive(false);
        }
        diaNum.text = AppData.Instance.DiamondNum.ToString();
        coinNum.text = "0";
        xinNum.text = AppData.Instance._xinNum.ToString();
        endlessR_Prop.gameObject.SetActive(false);
        // The skill button starts hidden; StartEndless shows it only once the endless tutorial has
        // been passed.
        r_Btn.SetActive(false);
    }

    /// <summary>
    /// 灌篮模式进球时的赞叹动画
    /// </summary>
    public void ShowPraise()
    {
        // The object is switched off before it is switched back on, so whatever it plays on enable
        // starts again on each call.
        praiseAnima.SetActive(false);
        // The integer Random.Range excludes its upper bound, so any index from 0 to Count - 1 can
        // be picked.
        Praise.sprite = praiseList[UnityEngine.Random.Range(0, praiseList.Count)];

        praiseAnima.SetActive(true);
    }

    /// <summary>
    /// 投篮模式赞叹语表现
    /// </summary>
    public void ShowShootPraise()
    {
        shootPraise.SetActive(true);
        // All phrases are hidden first, so exactly one randomly chosen phrase is left visible.
        for (int i = 0; i < praises.Count; i++)
        {
            praises[i].SetActive(false);
        }
        praises[UnityEngine.Random.Range(0, praises.Count)].SetActive(true);
    }



    /// <summary>
    /// 游戏运行逻辑
    /// </summary>
    void Update()
    {
        if (GameInfo.Instance._gameMode == GameMode.EndlessGame)
        {
            // The coin text is refreshed every frame from getCoinNumOnce, which OnShow reset to
            // zero.
            coinNum.text = UserData._instance.SetNumGUI(UserData._instance.getCoinNumOnce);
            if (G_EndlessPlayer.Instance != null)
            {
                endlessScore.text = G_EndlessPlayer.Instance.score.ToString() + "M";
                // When the score first reaches the stored record, endlessMax takes the score at
                // that frame and endlessNewRecord is set. While that flag stays true, this branch
                // does not run again.
                if (G_EndlessPlayer.Instance.score >= AppData.Instance.endlessMax && !UserData._instance.endlessNewRecord)
                {
                    AppData.Instance.endlessMax = G_EndlessPlayer.Instance.score;
                    UserData._instance.endlessNewRecord = true;
                }
            }
            // The bar needs a record above zero and the endless player to read the score from.
            if (AppData.Instance.endlessMax > 0 && G_EndlessPlayer.Instance != null)
            {
                // For example, a score of 30 against a record of 120 gives 0.25. After a new
                // record is taken, the value reaches 1 and the bar is hidden.
                sliderValue.value = (float)G_EndlessPlayer.Instance.score / AppData.Instance.endlessMax;
                if (sliderValue.value >= 1)
                {
                    sliderValue.gameObject.SetActive(false);
                }
            }
        }

        if (GameInfo.Instance._gameMode == GameMode.JumpGame)
        {
            coinNum.text = UserData._instance.SetNumGUI(UserData._instance.getCoinNumOnce);
            // This keeps the smaller of the local count and UserData._instance.jumpNum. For
            // example, a local count of 4 against 3 becomes 3, while 2 against 3 stays 2.
            if (jumpInfo2.jumpNum >= UserData._instance.jumpNum)
            {
                jumpInfo2.jumpNum = UserData._instance.jumpNum;
            }

            jumpInfo2.jumpNumT.text = jumpInfo2.jumpNum.ToString();
            // The float cast prevents integer division. For example, 3 jumps on a checkpoint whose
            // JumpNum is 6 fill the bar to 0.5 instead of 0.
            jump_Slider.fillAmount = (float)jumpInfo2.jumpNum / ConfigManager.Instance.jumpConfig._jumpInfo[AppData.Instance.jumpCheckpointId].JumpNum;
        }

        // StartGoal sets isForwardS. From then on _forwardTime counts frames, and at 80 the flag
        // clears and the background sound is restored. The count is per frame, so its length in
        // seconds depends on the frame rate.
        if (GameInfo.Instance._gameMode == GameMode.Goal && GoalControl._instance.isForwardS)
        {
            GoalControl._instance._forwardTime++;
            if (GoalControl._instance._forwardTime >= 80)
            {
                GoalControl._instance.isForwardS = false;
                SoundManager.Instance.RecoveryBG();
            }
        }

    }


    /// <summary>
    /// 灌篮模式按钮点击事件
    /// </summary>
    /// <param name="btn"></param>
    public void OnBtnListener(GameObject btn)
    {
        // Every button is ignored until a round is under way. The Start methods set isPlaying only
        // when the ready clip ends, so presses during the countdown do nothing.
        if (!GameInfo.Instance.isPlaying)
        {
            return;
        }

        SoundManager.Instance.Play(Enums.SoundId.Btn);

        switch (btn.name)
        {
            case "PauseBtn":
                if (GameInfo.Instance._gameMode == GameMode.Goal)
                {
                    GoalControl._instance.musicPlayer.Pause();
                    SoundManager.Instance.PauseBG();
                }

                 if (GameInfo.Instance._gameMode == GameMode.EndlessGame|| GameInfo.Instance._gameMode == GameMode.JumpGame)
                {
                    SoundManager.Instance.PauseBG();
                }
               
                Debug.Log("暂停..");
                // A time scale of 0 freezes scaled time and physics; both GoOnBtn and ReturnBtn
                // set it back to 1.
                Time.timeScale = 0;
                PauseUI.SetActive(true);
                break;
            case "GoOnBtn":
                if (GameInfo.Instance._gameMode == GameMode.Goal)
                {
                    GoalControl._instance.musicPlayer.Play();
                    SoundManager.Instance.RecoveryBG();

                }
                if (GameInfo.Instance._gameMode == GameMode.EndlessGame|| GameInfo.Instance._gameMode == GameMode.JumpGame)
                {
                    SoundManager.Instance.RecoveryBG();

                }
                Time.timeScale = 1;
                PauseUI.SetActive(false);
                break;
            // Return stops the mode's sound, then restores time before leaving so the menu does
            // not inherit the paused time scale.
            case "ReturnBtn":
                if (GameInfo.Instance._gameMode == GameMode.Goal)
                {
                    GoalControl._instance.musicPlayer.Stop();
                    SoundManager.Instance.PauseBG();

                }
                if (GameInfo.Instance._gameMode == GameMode.JumpGame)
                {
                    JumpBallInfo._instance.jumpIng = false;
                }
                Time.timeScale = 1;
                PauseUI.SetActive(false);
                GameInfo.Instance.isPlaying = false;
                // Spawned dunk items are restored and cleared through GoalPool before both modes
                // are hidden and MergeLayer is shown.
                GoalPool._instance.DesObjAll();
                GameInfo.Instance.HideGoal();
                GameInfo.Instance.HideShoot();
                UIMgr.Instance.ShowLayer<MergeLayer>(null);

                break;
            case "R_Btn":
                SDKTool._instan.UMStatistics(247, "滑球大招游戏中广告获得");
                // Pressing the skill button while its tutorial is open counts as finishing the
                // tutorial. The flag is saved, player movement is switched on and the tutorial UI
                // closes before SkillClick runs.
                if (R_teachUI.activeInHierarchy)
                {
                    AppData.Instance.isPassEndlessTeach = true;
                    G_EndlessPlayer.Instance.SwitchMove = true;

                    R_teachUI.SetActive(false);
                    R_teachAnima.gameObject.SetActive(false);

                }

                SkillClick();
                break;
            case "CloseTeachBtn":
                GoalTeachUI.SetActive(false);
                Pinger.SetActive(true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 播放复活开始时候的动画
    /// </summary>
    public void PlayReadyAnim()
    {
        // The callback handed to AnimListener performs the revive for the current mode once the
        // ready clip ends.
        readyAnima.gameObject.SetActive(true);
        readyAnima.Play("readyAnima");
        //动画监听
        StartCoroutine(UserData._instance.AnimListener(readyAnima, "readyAnima", delegate ()
        {
            if (GameInfo.Instance._gameMode == GameMode.EndlessGame)
            {
                // Endless mode revives the player in place through InSituRevive and restores the
                // background sound.
                G_EndlessPlayer.Instance.InSituRevive();
                SoundManager.Instance.RecoveryBG();

            }
            //跳跃模式复活
            if (GameInfo.Instance._gameMode == GameMode.JumpGame)
             {
                SoundManager.Instance.RecoveryBG();
                // Jump mode revives by clearing die and letting the ball jump again.
                JumpBallInfo._instance.die = false;
                JumpBallInfo._instance.jumpIng = true;

            }
            if (GameInfo.Instance._gameMode == GameMode.Goal)
            {
                // Goal mode turns isGame back on and restarts its music.
                GoalControl._instance.isGame = true;
                //重置音乐
                GoalControl._instance.musicPlayer.Play();
                SoundManager.Instance.RecoveryBG();

                // Reviving clears the misses, their markers and the perfect streak, so the player starts fresh.
                GoalControl._instance.LoseNum = 0;
                _loseList.ForEach(lose => lose.SetActive(false));
                GoalControl._instance.isPerfect = false;
                GoalControl._instance.perfectNum = 0;
            }
            readyAnima.gameObject.SetActive(false);
        }));

    }


    /// <summary>
    /// 播放灌篮游戏的开始动画
    /// </summary>
    /// <returns></returns>
    public void StartGoal()
    {
        _instance.readyAnima.gameObject.SetActive(true);
        _instance.readyAnima.Play("readyAnima");

        //动画监听
        StartCoroutine(GameInfo.Instance.AnimListener(_instance.readyAnima, "readyAnima", delegate ()
        {
            // isPlaying is set only here, after the clip, which is why OnBtnListener ignores
            // buttons during the countdown.
            GameInfo.Instance.isPlaying = true;

            GoalControl._instance.isGame = true;

            _instance.readyAnima.gameObject.SetActive(false);

            //播放音乐
            GoalControl._instance.musicPlayer.Play();

            // Resetting _forwardTime and setting isForwardS opens the 80-frame window that Update
            // counts.
            GoalControl._instance._forwardTime = 0;

            GoalControl._instance.isForwardS = true;

            GoalControl._instance._timer = 0;
        }));


    }
    /// <summary>
    /// 无尽模式开始动画
    /// </summary>
    public void StartEndless()
    {
        _instance.readyAnima.gameObject.SetActive(true);
        _instance.readyAnima.Play("readyAnima");
        //动画监听
        StartCoroutine(GameInfo.Instance.AnimListener(_instance.readyAnima, "readyAnima", delegate ()
        {
            GameInfo.Instance.isPlaying = true;

            G_EndlessPlayer.Instance.StartGame();
            SoundManager.Instance.RangeBg();
            readyAnima.gameObject.SetActive(false);
            // The skill button appears only for players who have passed the endless skill
            // tutorial.
            if (AppData.Instance.isPassEndlessTeach)
            {
                r_Btn.SetActive(true);
            }
            else
            {
                r_Btn.SetActive(false);
            }
            SoundManager.Instance.RecoveryBG();
        }));
    }

    /// <summary>
    /// 跳跃模式开始动画
    /// </summary>
    public void StartJump()
    {
        _instance.readyAnima.gameObject.SetActive(true);
        _instance.readyAnima.Play("readyAnima");
        //动画监听
        StartCoroutine(GameInfo.Instance.AnimListener(_instance.readyAnima, "readyAnima", delegate ()
        {
            SoundManager.Instance.RangeBg();
            GameInfo.Instance.isPlaying = true;

            // Jump mode starts moving once jumpIng is set on JumpBallInfo.
            JumpBallInfo._instance.jumpIng = true;

            readyAnima.gameObject.SetActive(false);
            SoundManager.Instance.RecoveryBG();
           

        }));

    }


    /// <summary>
    /// 点击使用大招
    /// </summary>
    public void SkillClick()
    {
        // These guards return early when movement is off, when the player is dead during play, or
        // while the ready clip is showing, so the skill never fires during a countdown or after
        // death.
        if (!G_EndlessPlayer.Instance.SwitchMove)
            return;
        if (GameInfo.Instance.isPlaying && G_EndlessPlayer.Instance.death)
            return;
        if (readyAnima.gameObject.activeInHierarchy)
            return;
        SDKTool._instan.UMStatistics(187, "游戏中冲刺道具点击次数");
        // With no charges left, the game freezes and the player is offered a video ad; the reward
        // adds one charge and then uses it through UseSkill.
        if (AppData.Instance.R_propNum <= 0)
        {
            Time.timeScale = 0;
            SDKTool._instan.ShowAd(AdType.Video.ToString(), "AD_UNIT_ID_PLACEHOLDER", delegate () {
                AppData.Instance.R_propNum++;
                UseSkill();
            });
        }
        else
        {
            UseSkill();

        }
    }

    /// <summary>
    /// Refreshes the count, restores time and, only while playing, spends one charge to start the
    /// endless skill. For example, with 0 charges, the ad reward raises the count to 1 and this
    /// call lowers it back to 0.
    /// </summary>
    void UseSkill()
    {
        // UseSkill also restores the time scale after the ad, even when the game is no longer
        // playing and no charge is used.
        R_propNum.text = AppData.Instance.R_propNum.ToString();
        Time.timeScale = 1;
        if (GameInfo.Instance.isPlaying)
        {
            AppData.Instance.R_propNum--;
            R_propNum.text = AppData.Instance.R_propNum.ToString();
            endlessR_Prop.gameObject.SetActive(true);
            endlessR_Prop.Play("R_propAnima");
            // The skill banner hides itself in the callback that runs when its "R_propAnima" clip
            // ends.
            StartCoroutine(UserData._instance.AnimListener(endlessR_Prop, "R_propAnima", delegate ()
            {
                endlessR_Prop.gameObject.SetActive(false);

            })); ;

            // The skill sets player speed to 50, turns on _isR, the prop collision object, the
            // effects and the skill camera, and restarts _rTimer at 0.
            G_EndlessPlayer.Instance.playerSpeed = 50;
            G_EndlessPlayer.Instance._isR = true;
            G_EndlessPlayer.Instance.PropCollision.SetActive(true);
            G_EndlessPlayer.Instance.R_Effect.transform.localPosition = Vector3.zero;
            G_EndlessPlayer.Instance.R_Effect.SetActive(true);
            G_EndlessPlayer.Instance.R_suduxian.SetActive(true);
            G_EndlessPlayer.Instance._rTimer = 0;
            Debug.Log("使用大招。。。");
            G_EndlessPlayer.Instance.R_camera.gameObject.SetActive(true);
            // The dark overlay is shown with alpha 0, so it starts fully transparent.
            Mengban.color = new Color(0, 0, 0, 0);
            Mengban.gameObject.SetActive(true);
        }
    }






}
