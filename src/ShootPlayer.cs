using UnityEngine;

//投篮模式的投手
public class ShootPlayer : MonoBehaviour
{
    public static ShootPlayer _instance;

    //开始时的位置和朝向
    Vector3 startPos;
    Quaternion startRot;

    void Awake()
    {
        _instance = this;
        startPos = transform.position;
        startRot = transform.rotation;
    }

    /// <summary>
    /// 回到开始时站的位置
    /// </summary>
    public void Init()
    {
        transform.position = startPos;
        transform.rotation = startRot;
    }
}
