/*
 * Runs the shoot-mode pitcher. Each tap during a shoot game spawns a basketball from GoalPool at
 * the pitcher's position. BallTouch, given what a ball hit, recycles the ball and either shows
 * praise for a basket or ends the game on the ground. Init puts the pitcher back where Awake found
 * it.
 */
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

    void Update()
    {
        // 投篮模式游戏中，点一下屏幕投出一个篮球
        if (GameInfo.Instance._gameMode == GameMode.Shoot && GameInfo.Instance.isPlaying && Input.GetMouseButtonDown(0))
        {
            GoalPool._instance.CreateOne(transform.position, GoalItemType.GoalItem_BSK, 0);
        }
    }

    /// <summary>
    /// 投出的篮球：进篮显示赞叹语，落地结束本局；球都回收
    /// </summary>
    public void BallTouch(GoalItem ball, string what)
    {
        if (GameInfo.Instance._gameMode != GameMode.Shoot || !GameInfo.Instance.isPlaying)
        {
            return;
        }
        if (what == "Basket")
        {
            ball.restore();
            GoalRunLayer._instance.ShowShootPraise();
        }
        else if (what == "Ground")
        {
            ball.restore();
            GameInfo.Instance.GameOver();
        }
    }
}
