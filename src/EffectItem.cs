using UnityEngine;

/// <summary>
/// 标记特效预设的根物体，EffectPool 生成后按它取回特效。
/// </summary>
public class EffectItem : MonoBehaviour
{
}
