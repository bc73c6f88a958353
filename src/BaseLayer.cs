using UnityEngine;

/// <summary>
/// 界面基类：由 UIMgr 打开和关闭。
/// </summary>
public class BaseLayer : MonoBehaviour
{
    //显示界面
    public virtual void OnShow(object obj)
    {
        gameObject.SetActive(true);
    }

    //隐藏界面
    public virtual void OnHide()
    {
        gameObject.SetActive(false);
    }
}
