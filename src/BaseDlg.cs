using UnityEngine;

/// <summary>
/// 弹窗基类：由 UIMgr 打开和关闭。
/// </summary>
public class BaseDlg : MonoBehaviour
{
    //显示弹窗
    public virtual void OnShow(object obj)
    {
        gameObject.SetActive(true);
    }

    //隐藏弹窗
    public virtual void OnHide()
    {
        gameObject.SetActive(false);
    }
}
