/*
 * Wires a level cell's Button to start that cell's level. A click plays the button sound and
 * writes index into whichever AppData field holds the current level for the active game mode. It
 * then calls ResultLayer.StartLevel, so the index is in place before the level starts. The other
 * fields only hold the cell's widgets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One level cell: its widgets, and its button, which starts its level.
/// </summary>
[RequireComponent(typeof(Button))]
public class PointInfo : MonoBehaviour
{
    [Header("关卡编号")]
    public int index;
    [Header("关卡编号显示")]
    public Text point;
    [Header("解锁特效")]
    public GameObject effect;
    [Header("金币奖励关显示")]
    public GameObject coinReward;
    [Header("普通关星星")]
    public GameObject normalStar;
    [Header("解锁动画")]
    public Animation jiesuoAnima;
    [Header("关卡底色")]
    public Image pointColor;
    [Header("星星")]
    public List<GameObject> stars;

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    /// <summary>
    /// 点击关卡：本关成为当前模式的当前关卡，再开始本关（锁住的关卡按钮不可点）
    /// </summary>
    void OnClick()
    {
        MonoSingleton<SoundManager>.Instance.Play(Enums.SoundId.Btn);
        // A mode other than these three leaves every level field unchanged, so StartLevel runs
        // with whatever level was already stored.
        switch (GameInfo.Instance._gameMode)
        {
            case GameMode.Checkpoint:
                AppData.Instance.CurrentPoint = index;
                break;
            case GameMode.Goal:
                AppData.Instance.GoalCurrentID = index;
                break;
            case GameMode.JumpGame:
                AppData.Instance.jumpCheckpointId = index;
                break;
        }
        ResultLayer.StartLevel();
    }
}
