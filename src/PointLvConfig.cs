using UnityEngine;

//关卡等级配置表（暂未使用）
public class PointLvConfig : ScriptableObject
{
}
