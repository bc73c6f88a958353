using UnityEngine;

//跳跃模式（左右弹球）的球
public class JumpBallInfo : MonoBehaviour
{
    public static JumpBallInfo _instance;

    [Header("本关跳跃的次数")]
    public int _Allnum;
    [Header("是否死亡")]
    public bool die;
    [Header("是否通关")]
    public bool isPass;
    [Header("是否进入下一关")]
    public bool isToNext;
    [Header("是否在跳跃")]
    public bool jumpIng;

    void Awake()
    {
        _instance = this;
    }
}
