/*
 * Runs the dunk mode. Koreography events call LaunchBall to fire the next ball from launchPoint,
 * and ball triggers report back through BallTouch, which counts scores, misses and finished balls.
 * GetNum sets allNum for the current level, which is used for the progress bar and for completion.
 * When misses fill every loss marker, the game ends unless a heart revives it. When every ball is
 * done, the level passes and may advance to or unlock the next. Init resets the per-round counters
 * but leaves isUnlock for the level screen.
 */
using UnityEngine;
using SonicBloom.Koreo;
using SonicBloom.Koreo.Players;

//灌篮模式的游戏控制：按谱面发球，记录本局成绩
public class GoalControl : MonoBehaviour
{
    public static GoalControl _instance;

    [Header("音乐播放器（谱面同步）")]
    public SimpleMusicPlayer musicPlayer;

    [Header("发球点")]
    public Transform launchPoint;

    [Header("是否在游戏中")]
    public bool isGame;

    [Header("开场音乐前奏中")]
    public bool isForwardS;
    [Header("前奏计时（帧）")]
    public int _forwardTime;

    [Header("本局计时")]
    public float _timer;

    [Header("本局得分")]
    public int _score;

    [Header("失误次数")]
    public int LoseNum;

    [Header("是否连续空心球")]
    public bool isPerfect;
    [Header("连续空心球次数")]
    public int perfectNum;

    [Header("是否通关")]
    public bool isPass;
    [Header("是否进入下一关")]
    public bool isToNext;
    [Header("是否解锁新关卡（关卡界面播放解锁动画后清除）")]
    public bool isUnlock;

    [Header("本关的球数")]
    public int allNum;
    [Header("已经发出的球数")]
    public int ballIndex;
    [Header("已经进篮或落地的球数")]
    public int doneNum;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 重置一局（isUnlock 留给关卡界面处理）
    /// </summary>
    public void Init()
    {
        isGame = false;
        isForwardS = false;
        _forwardTime = 0;
        _timer = 0;
        _score = 0;
        LoseNum = 0;
        isPerfect = false;
        perfectNum = 0;
        isPass = false;
        isToNext = false;
        ballIndex = 0;
        doneNum = 0;
    }

    /// <summary>
    /// 本关谱面的事件数，即本关的球数
    /// </summary>
    public void GetNum()
    {
        int id = AppData.Instance.GoalCurrentID;
        // The track ID is "GoalPlayer" plus the level index, so level 2 reads track GoalPlayer2
        // from the third Koreography; each event on it is one ball.
        allNum = GameInfo.Instance._koreographyList[id].GetTrackByID("GoalPlayer" + id).GetAllEvents().Count;
    }

    /// <summary>
    /// 谱面事件：发出下一个球，更新时间进度条
    /// </summary>
    public void LaunchBall(KoreographyEvent evt)
    {
        GoalPool._instance.CreateOne(launchPoint.position, GoalItemType.GoalItem_Ball, ballIndex);
        ballIndex++;
        // The float cast avoids integer division; with 10 balls, the fourth launch fills 0.4 of
        // the bar.
        GoalRunLayer._instance.T_slider.fillAmount = (float)ballIndex / allNum;
    }

    /// <summary>
    /// 篮球进篮得分（显示赞叹），落地失误（显示一个失误标记），球都回收。失误标记用完就失败
    /// （还有球要发时有爱心复活），本关的球全部进篮或落地就过关
    /// </summary>
    public void BallTouch(GoalItem ball, string what)
    {
        // Ignores touches outside dunk mode or when play is off.
        if (GameInfo.Instance._gameMode != GameMode.Goal || !GameInfo.Instance.isPlaying)
        {
            return;
        }
        if (what == "Basket")
        {
            _score++;
            GoalRunLayer._instance.ShowPraise();
        }
        else if (what == "Ground")
        {
            LoseNum++;
            // LoseNum is already incremented here, so the first miss lights marker 0.
            GoalRunLayer._instance._loseList[LoseNum - 1].SetActive(true);
        }
        else
        {
            // Any other collider name neither recycles the ball nor counts it as done.
            return;
        }
        // The ball goes back to the pool and is hidden before the counts are checked.
        ball.restore();
        doneNum++;
        // Running out of loss markers is checked first, so a miss on the final ball that fills the
        // last marker is a loss, not a pass.
        if (LoseNum >= GoalRunLayer._instance._loseList.Count)
        {
            isGame = false;
            musicPlayer.Pause();
            // If every ball is already done there is nothing to revive for, so the game ends
            // without spending a heart; Relive is only called while balls remain.
            if (doneNum >= allNum || !GameInfo.Instance.Relive())
            {
                GameOver();
            }
        }
        else if (doneNum >= allNum)
        {
            // 过关：不是最后一关就进入下一关，超过最高关时解锁
            isPass = true;
            // Advances only when a later Koreography exists; on the last level isPass is set but
            // the level ID stays.
            if (AppData.Instance.GoalCurrentID < GameInfo.Instance._koreographyList.Count - 1)
            {
                AppData.Instance.GoalCurrentID++;
                isToNext = true;
                // With max 2, clearing level 2 moves current to 3, so max becomes 3 and isUnlock
                // is set; clearing an earlier level unlocks nothing.
                if (AppData.Instance.GoalCurrentID > AppData.Instance.GoalMaxID)
                {
                    AppData.Instance.GoalMaxID = AppData.Instance.GoalCurrentID;
                    isUnlock = true;
                }
            }
            GameOver();
        }
    }

    //一局结束：停止音乐，显示结算
    void GameOver()
    {
        isGame = false;
        // Stops the music, unlike the loss path above, which only pauses it so a revive can
        // continue.
        musicPlayer.Stop();
        GameInfo.Instance.GameOver();
    }
}
