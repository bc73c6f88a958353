/*
 * Handles the jump-mode ball. While jumpIng, each board hit counts a jump in three counters, and
 * reaching the current level's JumpNum from JumpConfig passes the level, advancing to and possibly
 * unlocking the next. Hitting the ground kills the ball and ends the game unless GameInfo.Relive
 * spends a heart. Init resets the per-level counters.
 */
using System.Collections.Generic;
using UnityEngine;

//跳跃模式（左右弹球）的球
public class JumpBallInfo : MonoBehaviour
{
    public static JumpBallInfo _instance;

    [Header("本关跳跃的次数")]
    public int _Allnum;
    [Header("是否死亡")]
    public bool die;
    [Header("是否通关")]
    public bool isPass;
    [Header("是否进入下一关")]
    public bool isToNext;
    [Header("是否在跳跃")]
    public bool jumpIng;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 开始一关：跳跃次数从 0 开始
    /// </summary>
    public void Init()
    {
        _Allnum = 0;
        die = false;
        isPass = false;
        isToNext = false;
        UserData._instance.jumpNum = 0;
    }

    /// <summary>
    /// 跳跃中：踩到跳板跳一次，跳够本关次数就过关（不是最后一关就进入下一关，超过最高关时解锁）；
    /// 掉到地上死亡（有爱心复活）
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        // Because jumpIng goes false on a pass or a death, later contacts are ignored until
        // jumping is turned back on.
        if (GameInfo.Instance._gameMode != GameMode.JumpGame || !jumpIng)
        {
            return;
        }
        if (other.name == "Board")
        {
            _Allnum++;
            UserData._instance.jumpNum++;
            GoalRunLayer._instance.jumpInfo2.jumpNum++;
            List<JumpInfo> levels = ConfigManager.Instance.jumpConfig._jumpInfo;
            // If the current level's JumpNum is 5, the fifth board hit passes it.
            if (_Allnum >= levels[AppData.Instance.jumpCheckpointId].JumpNum)
            {
                jumpIng = false;
                isPass = true;
                // On the last level isPass is still set but the level ID stays.
                if (AppData.Instance.jumpCheckpointId < levels.Count - 1)
                {
                    AppData.Instance.jumpCheckpointId++;
                    isToNext = true;
                    // The unlock flag is set only when the new level is beyond the best one
                    // reached so far.
                    if (AppData.Instance.jumpCheckpointId > AppData.Instance.jumpMaxID)
                    {
                        AppData.Instance.jumpMaxID = AppData.Instance.jumpCheckpointId;
                        GameInfo.Instance.isUnlock_Jump = true;
                    }
                }
                GameInfo.Instance.GameOver();
            }
        }
        else if (other.name == "Ground")
        {
            // Jumping stops before Relive, so later contacts are ignored even when a heart is
            // spent.
            jumpIng = false;
            die = true;
            if (!GameInfo.Instance.Relive())
            {
                GameInfo.Instance.GameOver();
            }
        }
    }
}
