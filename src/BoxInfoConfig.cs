using UnityEngine;

//箱子信息配置表（暂未使用）
public class BoxInfoConfig : ScriptableObject
{
}
