/*
 * Scores a checkpoint-mode run from the player's trigger contacts, matched by the other object's
 * name. A box adds to AllBox, the finish passes the level, and an obstacle fails it. The finish
 * and the obstacle both end the run through GameInfo.GameOver. Init resets the run's counters but
 * leaves isUnlock set.
 */
using UnityEngine;

//闯关模式的玩家
public class PlayerControl : MonoBehaviour
{
    public static PlayerControl _instance;

    [Header("本关收集的盒子数")]
    public int AllBox;
    [Header("是否通关")]
    public bool isPass;
    [Header("第50关三分通关")]
    public bool isThreePoint;
    [Header("是否解锁新关卡（关卡界面播放解锁动画后清除）")]
    public bool isUnlock;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 重置一局（isUnlock 留给关卡界面处理）
    /// </summary>
    public void Init()
    {
        AllBox = 0;
        isPass = false;
        isThreePoint = false;
    }

    /// <summary>
    /// 闯关中：碰到盒子收集，碰到终点过关（下一关成为当前关卡，超过最高关时解锁），碰到障碍失败
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (GameInfo.Instance._gameMode != GameMode.Checkpoint || !GameInfo.Instance.isPlaying)
        {
            return;
        }
        switch (other.name)
        {
            case "Box":
                AllBox++;
                break;
            case "Finish":
                isPass = true;
                // Passing level 5 makes 6 current; if MaxPoint was 5 it becomes 6 and isUnlock is
                // set, while replaying an older level leaves both alone.
                AppData.Instance.CurrentPoint++;
                if (AppData.Instance.CurrentPoint > AppData.Instance.MaxPoint)
                {
                    AppData.Instance.MaxPoint = AppData.Instance.CurrentPoint;
                    isUnlock = true;
                }
                GameInfo.Instance.GameOver();
                break;
            case "Obs":
                isPass = false;
                GameInfo.Instance.GameOver();
                break;
        }
    }
}
