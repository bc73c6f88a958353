using UnityEngine;

/// <summary>
/// A holder for config tables set in the Inspector and read through the singleton, for example the
/// per-checkpoint jump counts.
/// </summary>
public class ConfigManager : MonoSingleton<ConfigManager>
{
    /// <summary>
    /// 路面配置表
    /// </summary>
    public RoadNameConfig roadNameConfig;

    /// <summary>
    /// 箱子信息列表
    /// </summary>
    public BoxInfoConfig boxInfoConfig;

    /// <summary>
    /// 集星信息列表
    /// </summary>
    public StarsInfoConfig starsInfoConfig;

    /// <summary>
    /// 初始加速表
    /// </summary>
    public IncreaseSpeedConfig increaseSpeedConfig;

    /// <summary>
    /// 跳跃模式配置表
    /// </summary>
    public JumpConfig jumpConfig;

    /// <summary>
    /// 灌篮模式的配置表
    /// </summary>
    public GoalInfoConfig goalInfoConfig;

    public PointLvConfig pointLvConfig;
}
