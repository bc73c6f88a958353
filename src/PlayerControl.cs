using UnityEngine;

//闯关模式的玩家
public class PlayerControl : MonoBehaviour
{
    public static PlayerControl _instance;

    [Header("本关收集的盒子数")]
    public int AllBox;
    [Header("是否通关")]
    public bool isPass;
    [Header("第50关三分通关")]
    public bool isThreePoint;
    [Header("是否解锁新关卡（关卡界面播放解锁动画后清除）")]
    public bool isUnlock;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 重置一局（isUnlock 留给关卡界面处理）
    /// </summary>
    public void Init()
    {
        AllBox = 0;
        isPass = false;
        isThreePoint = false;
    }
}
