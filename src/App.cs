using UnityEngine;

/// <summary>
/// 应用信息：是否是长屏（比 16:9 更高）。
/// </summary>
public class App : MonoSingleton<App>
{
    [Header("是否长屏")]
    public bool longScreen;

    public override void Awake()
    {
        base.Awake();
        longScreen = Screen.height / (float)Screen.width > 16f / 9f;
    }
}
