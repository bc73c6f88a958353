/*
 * Shows the splash until ResourceManager reports loading complete, then switches to MergeLayer.
 */
using UnityEngine;

//启动画面：资源加载完后进入合成界面
public class SplashLayer : BaseLayer
{
    public static SplashLayer _instance;

    void Awake()
    {
        _instance = this;
    }

    void Update()
    {
        // 切换后本界面被隐藏，不再更新，所以只切换一次
        if (MonoSingleton<ResourceManager>.Instance.loadPercent >= 1)
        {
            MonoSingleton<UIMgr>.Instance.ShowLayer<MergeLayer>();
        }
    }
}
