/*
 * Keeps the player's coins, keys, stars, level and experience in memory between saves. Awake reads
 * the saved values, and OnApplicationPause(true) writes them back, which quitting also calls.
 * Diamonds and hearts are not saved here because they forward to AppData. SetNumGUI and
 * CheckLastLogIn are helpers for the HUD and the daily login check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// 玩家数据：金币、钥匙、经验等，以及 HUD 数字格式和登录日期检查。赚到的数值各存一个 PlayerPrefs key，
/// 启动时读出，切到后台或退出时存入。
/// </summary>
public class UserData : MonoBehaviour
{
    public static UserData _instance;

    [Header("金币")]
    public double CoinNum;
    [Header("每秒产出金币")]
    public double getSpeed;
    [Header("本局收集的金币")]
    public double getCoinNumOnce;

    //钻石和爱心与 AppData 是同一份数据
    public double DiamondNum
    {
        get { return AppData.Instance.DiamondNum; }
        set { AppData.Instance.DiamondNum = value; }
    }

    public double _xinNum
    {
        get { return AppData.Instance._xinNum; }
        set { AppData.Instance._xinNum = value; }
    }

    [Header("钥匙")]
    public int _keyNum;
    [Header("新获得的星星")]
    public int _newStarNum;
    [Header("跳跃次数")]
    public int jumpNum;

    [Header("等级")]
    public int MyLevel = 1;
    [Header("当前经验")]
    public int currentExp;
    [Header("升级经验")]
    public int upExp = 100;

    public bool endlessNewRecord;
    public bool isNoXin_Relive;
    public bool isOpenBoxUI;

    [Header("上次登录日期的存档key")]
    public string lastLogIn = "lastLogIn";

    [Header("球的名字和图片（30个）")]
    public List<string> ballInfoNames;
    public List<Sprite> ballInfoSprites;

    private void Awake()
    {
        _instance = this;
        // PlayerPrefs has no double setter, so coins go through a string; the invariant culture
        // and round-trip "R" format read back the same value under any device locale.
        CoinNum = double.Parse(PlayerPrefs.GetString("CoinNum", "0"), CultureInfo.InvariantCulture);
        // Each Get falls back to the field's current value, so a first run starts at level 1 with
        // no experience.
        _keyNum = PlayerPrefs.GetInt("_keyNum", _keyNum);
        _newStarNum = PlayerPrefs.GetInt("_newStarNum", _newStarNum);
        MyLevel = PlayerPrefs.GetInt("MyLevel", MyLevel);
        currentExp = PlayerPrefs.GetInt("currentExp", currentExp);
    }

    //切到后台时存档
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            PlayerPrefs.SetString("CoinNum", CoinNum.ToString("R", CultureInfo.InvariantCulture));
            PlayerPrefs.SetInt("_keyNum", _keyNum);
            PlayerPrefs.SetInt("_newStarNum", _newStarNum);
            PlayerPrefs.SetInt("MyLevel", MyLevel);
            PlayerPrefs.SetInt("currentExp", currentExp);
        }
    }

    //退出时存档
    private void OnApplicationQuit()
    {
        OnApplicationPause(true);
    }

    /// <summary>
    /// 1 when the day stored under lastLogIn (yyyyMMdd, as RewardDlg writes it) is not today,
    /// else 0.
    /// </summary>
    public int CheckLastLogIn()
    {
        // This reads through GameData, not PlayerPrefs; a missing key gives an empty string, which
        // never equals today, so a first launch counts as a new day.
        if (GameData._instance.GetString(lastLogIn, string.Empty) != DateTime.Now.ToString("yyyyMMdd"))
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// HUD 数字：1000 以下显示整数，以上用 K、M、B、T 保留两位小数，例如 1234 显示 1.23K。
    /// </summary>
    public string SetNumGUI(double num)
    {
        if (num < 1000)
        {
            return Math.Floor(num).ToString();
        }
        string[] units = { "K", "M", "B", "T" };
        // Starting at -1, each division by 1000 moves up one unit: 1234567 divides twice to
        // 1.234567 with i at 1, giving "1.23M". The cap stops at T, so 5e15 shows "5000.00T".
        int i = -1;
        while (num >= 1000 && i < units.Length - 1)
        {
            num /= 1000;
            i++;
        }
        return num.ToString("F2") + units[i];
    }

    //动画监听，同 GameInfo
    public IEnumerator AnimListener(Animation anim, string clip, Action action)
    {
        return GameInfo.Instance.AnimListener(anim, clip, action);
    }
}
