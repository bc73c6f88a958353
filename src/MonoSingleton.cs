using UnityEngine;

/// <summary>
/// 单例基类：Awake 时把自己记为 Instance，子类重写 Awake 时要调用 base.Awake()。
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    public static T Instance;

    public virtual void Awake()
    {
        Instance = (T)this;
    }
}
