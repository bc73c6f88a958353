/*
 * Drives the endless-mode player. While play is on, it moves forward along z each frame and turns
 * that distance into the score. It also counts down the ultimate and reacts to coin and obstacle
 * triggers. StartGame resets state and records the start point, while InSituRevive resumes without
 * resetting score or position. On an obstacle the player either stops for the ultimate tutorial or
 * dies, and then asks GameInfo.Relive, ending the game when no heart is left.
 */
using UnityEngine;

//无尽模式（左右滑球）的玩家
public class G_EndlessPlayer : MonoSingleton<G_EndlessPlayer>
{
    [Header("前进的距离（米）")]
    public int score;

    [Header("是否死亡")]
    public bool death;

    [Header("是否可以移动")]
    public bool SwitchMove;

    [Header("前进速度")]
    public float playerSpeed = 20f;

    [Header("是否在使用大招")]
    public bool _isR;
    [Header("大招计时")]
    public float _rTimer;
    [Header("大招持续时间")]
    public float rTime = 3f;

    [Header("大招碰撞体")]
    public GameObject PropCollision;
    [Header("大招特效")]
    public GameObject R_Effect;
    [Header("大招速度线")]
    public GameObject R_suduxian;
    [Header("大招相机")]
    public Camera R_camera;

    //正常速度
    float normalSpeed;
    //本局起点
    Vector3 startPos;

    public override void Awake()
    {
        base.Awake();
        // Stores the inspector speed so the ultimate can change playerSpeed and have it restored
        // when it ends.
        normalSpeed = playerSpeed;
    }

    /// <summary>
    /// 开始一局：活着、可以移动、从这里开始计距离
    /// </summary>
    public void StartGame()
    {
        death = false;
        SwitchMove = true;
        score = 0;
        startPos = transform.position;
    }

    /// <summary>
    /// 原地复活，继续这一局
    /// </summary>
    public void InSituRevive()
    {
        death = false;
        SwitchMove = true;
    }

    void Update()
    {
        // 游戏中向前跑，得分为跑过的整米数
        if (SwitchMove && !death && GameInfo.Instance.isPlaying)
        {
            transform.position = transform.position + new Vector3(0, 0, playerSpeed * Time.deltaTime);
            // Score is the whole metres travelled from the start point, truncated; z 12.8 from a
            // start z of 0 gives 12.
            score = (int)(transform.position.z - startPos.z);
        }

        // 大招时间到：恢复速度，关掉大招物体
        if (_isR)
        {
            // The timer grows only while _isR is true; with rTime 3 the ultimate ends on the first
            // frame its total reaches 3 seconds, turning off every ultimate object and the mask.
            _rTimer += Time.deltaTime;
            if (_rTimer >= rTime)
            {
                _isR = false;
                playerSpeed = normalSpeed;
                PropCollision.SetActive(false);
                R_Effect.SetActive(false);
                R_suduxian.SetActive(false);
                R_camera.gameObject.SetActive(false);
                GoalRunLayer._instance.Mengban.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 游戏中：碰到金币收集；碰到障碍时大招中无视，没学过大招就停下来教大招，否则死亡（有爱心复活）
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        // Ignores triggers outside endless mode, when play is off, or after death, so further hits
        // after dying change nothing.
        if (GameInfo.Instance._gameMode != GameMode.EndlessGame || !GameInfo.Instance.isPlaying || death)
        {
            return;
        }
        if (other.name == "Coin")
        {
            UserData._instance.getCoinNumOnce++;
        }
        else if (other.name == "Obs" && !_isR)
        {
            GoalRunLayer layer = GoalRunLayer._instance;
            // Before the tutorial is passed, an obstacle does not kill: the player stops and the
            // tutorial UI, animation and ultimate button appear.
            if (!AppData.Instance.isPassEndlessTeach)
            {
                SwitchMove = false;
                layer.R_teachUI.SetActive(true);
                layer.R_teachAnima.gameObject.SetActive(true);
                layer.R_teachAnima.Play("R_teachAnima");
                layer.r_Btn.SetActive(true);
            }
            else
            {
                death = true;
                SwitchMove = false;
                // Relive spends a heart and returns true, but death stays true here; only
                // InSituRevive or StartGame clear it.
                if (!GameInfo.Instance.Relive())
                {
                    GameInfo.Instance.GameOver();
                }
            }
        }
    }
}
