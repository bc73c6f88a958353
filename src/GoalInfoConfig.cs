using UnityEngine;

//灌篮模式配置表（暂未使用）
public class GoalInfoConfig : ScriptableObject
{
}
