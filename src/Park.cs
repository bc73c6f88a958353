using UnityEngine;

/// <summary>
/// 合成区的一个格子，由 LayoutPark 排布。
/// </summary>
public class Park : MonoBehaviour
{
}
