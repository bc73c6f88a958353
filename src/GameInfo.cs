/*
 * Holds global game state, namely the current mode, the playing flag and the jump unlock flag,
 * along with each mode's scene root, which it shows or hides on request. It also provides flows
 * shared by the mode controllers. Relive spends a heart and replays the ready animation, and
 * GameOver stops play and shows ResultLayer. AnimListener is a coroutine that runs an action once
 * a clip stops playing. ChangeBg picks a random dunk background, and DesReliveList destroys the
 * relive markers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SonicBloom.Koreo;

/// <summary>
/// 游戏全局信息：当前模式、各模式场景的显示隐藏、背景和动画监听。
/// </summary>
public class GameInfo : MonoSingleton<GameInfo>
{
    [Header("当前游戏模式")]
    public GameMode _gameMode;
    [Header("是否在游戏中")]
    public bool isPlaying;
    [Header("弹球模式是否播放解锁动画")]
    public bool isUnlock_Jump;

    [Header("雾效模式")]
    public FogMode _linear = FogMode.Linear;
    public FogMode _exponentialSquared = FogMode.ExponentialSquared;

    [Header("主相机")]
    public Camera MainCamera;

    [Header("角色材质和贴图")]
    public Material peopleMat;
    public List<Texture> textureList;

    [Header("灌篮模式背景")]
    public Image _goalBG;
    public List<Sprite> _bgList;
    public List<GameObject> bgObjList;

    [Header("灌篮模式谱面")]
    public List<Koreography> _koreographyList;

    [Header("各模式场景")]
    public GameObject AIScene;
    public GameObject pointScene;
    public GameObject goalScene;
    public GameObject shootScene;
    public GameObject endlessScene;
    public GameObject jumpScene;

    [Header("复活标记")]
    public List<GameObject> reliveList = new List<GameObject>();

    /// <summary>
    /// 动画监听：等 clip 播完再执行 action。
    /// </summary>
    public IEnumerator AnimListener(Animation anim, string clip, Action action)
    {
        // Checks once per frame; if the clip is not playing when the coroutine starts, action runs
        // at once without waiting a frame.
        while (anim.IsPlaying(clip))
        {
            yield return null;
        }
        action();
    }

    public void ShowAI()
    {
        AIScene.SetActive(true);
    }

    public void HideAI()
    {
        AIScene.SetActive(false);
    }

    public void ShowPoint()
    {
        pointScene.SetActive(true);
    }

    public void HidePoint()
    {
        pointScene.SetActive(false);
    }

    public void ShowGoal()
    {
        goalScene.SetActive(true);
    }

    public void HideGoal()
    {
        goalScene.SetActive(false);
    }

    public void ShowShoot()
    {
        shootScene.SetActive(true);
    }

    public void HideShoot()
    {
        shootScene.SetActive(false);
    }

    public void HideEndless()
    {
        endlessScene.SetActive(false);
    }

    public void ShowJumpGame()
    {
        jumpScene.SetActive(true);
    }

    /// <summary>
    /// 无尽模式：显示场景，并让玩家从 0 米、未死亡开始新的一局。
    /// </summary>
    public void EndlessPlayer()
    {
        // Starts a new endless run by showing the scene and clearing the player's score, its death
        // flag and the new-record flag; position and movement are left untouched here.
        endlessScene.SetActive(true);
        G_EndlessPlayer.Instance.score = 0;
        G_EndlessPlayer.Instance.death = false;
        UserData._instance.endlessNewRecord = false;
    }

    /// <summary>
    /// 死亡或失败时复活：有爱心就花掉一颗，播放复活动画后继续这一局，返回 true；没有爱心返回 false
    /// </summary>
    public bool Relive()
    {
        // With fewer than one heart it returns false and changes nothing, and the callers then end
        // the game.
        if (AppData.Instance._xinNum < 1)
        {
            return false;
        }
        AppData.Instance._xinNum--;
        // Updates the heart counter text before the ready animation starts, so the new count shows
        // at once.
        GoalRunLayer._instance.xinNum.text = AppData.Instance._xinNum.ToString();
        GoalRunLayer._instance.PlayReadyAnim();
        return true;
    }

    //一局结束，显示结算界面
    public void GameOver()
    {
        // Turning isPlaying off stops the endless player's movement and makes the trigger handlers
        // that check it ignore later hits.
        isPlaying = false;
        UIMgr.Instance.ShowLayer<ResultLayer>();
    }

    //随机更换灌篮背景
    public void ChangeBg()
    {
        // Random.Range with int arguments excludes the maximum, so with 3 sprites it picks index
        // 0, 1 or 2.
        _goalBG.sprite = _bgList[UnityEngine.Random.Range(0, _bgList.Count)];
    }

    //销毁复活标记
    public void DesReliveList()
    {
        foreach (GameObject obj in reliveList)
        {
            Destroy(obj);
        }
        // Clearing after destroying keeps destroyed objects out of the list.
        reliveList.Clear();
    }
}
