using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the widgets of one skin entry; it has no behaviour of its own.
/// </summary>
public class SkinInfo : MonoBehaviour
{
    [Header("缩放节点")]
    public Transform info;
    [Header("皮肤贴图")]
    public Image skin;
    [Header("锁")]
    public GameObject suo;
    [Header("选中显示")]
    public GameObject choose;
}
