/*
 * Spins the showcased ball about its Y axis at rotateSpeed degrees per second while rotateBool is
 * on; clearing rotateBool freezes it at its current angle.
 */
using UnityEngine;

//展示中的球，按住旋转按钮时停止自转
public class ShowBallInfo : MonoBehaviour
{
    public static ShowBallInfo _instance;

    [Header("展示的球")]
    public Transform ball;
    [Header("自转速度（度/秒）")]
    public float rotateSpeed = 30f;
    [Header("是否自转")]
    public bool rotateBool = true;

    void Awake()
    {
        _instance = this;
    }

    void Update()
    {
        if (rotateBool)
        {
            ball.Rotate(0, rotateSpeed * Time.deltaTime, 0);
        }
    }
}
