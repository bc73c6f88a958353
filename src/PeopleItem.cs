using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the widgets of one character or dance entry; it has no behaviour of its own.
/// </summary>
public class PeopleItem : MonoBehaviour
{
    [Header("序号")]
    public int index;
    [Header("头像")]
    public Image icon;
    [Header("选中显示")]
    public GameObject seleck;
    [Header("锁")]
    public GameObject islock;
    [Header("看广告解锁显示")]
    public GameObject adShow;
    [Header("解锁特效")]
    public GameObject openEffect;
    [Header("按钮")]
    public Button itemBtn;
    [Header("解锁动画")]
    public Animation jiesuoAnima;
}
