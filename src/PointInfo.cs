using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the widgets of one level cell; it has no behaviour of its own.
/// </summary>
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
}
