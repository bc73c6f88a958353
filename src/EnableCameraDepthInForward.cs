/*
 * At Start, switches the attached camera to render a depth texture, but only when its depth mode
 * is None, so any existing mode is kept.
 */
using UnityEngine;

// 将该组件加给主相机, 用以方便改变Shader中的深度取值方式
[RequireComponent(typeof(Camera))]
public class EnableCameraDepthInForward : MonoBehaviour
{
    private void Start()
    {
        Set();
    }

    void Set() // 在Forward模式下设置
    {
        if (GetComponent<Camera>().depthTextureMode == DepthTextureMode.None)
            GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth;
    }
}
