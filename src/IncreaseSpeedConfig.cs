using UnityEngine;

//初始加速配置表（暂未使用）
public class IncreaseSpeedConfig : ScriptableObject
{
}
