/*
 * Persists data through PlayerPrefs. On Awake it loads the AppData JSON stored under one key and
 * replaces AppData.Instance with it. It writes AppData back as JSON when the app pauses or quits.
 * The Get and Set methods pass keys and defaults straight to PlayerPrefs.
 */
using UnityEngine;

/// <summary>
/// 本地存档：按 key 读写 PlayerPrefs；AppData 整体以 JSON 存在一个 key 下，启动时读出，切到后台或退出时存入。
/// </summary>
public class GameData : MonoBehaviour
{
    public static GameData _instance;

    //AppData 的存档 key
    const string appDataKey = "AppData";

    private void Awake()
    {
        _instance = this;
        // 没有存档时保留 AppData 的初始值
        string json = GetString(appDataKey, string.Empty);
        // An empty saved string, including the empty default returned when the key is absent,
        // keeps AppData's initial values.
        if (json != string.Empty)
        {
            AppData.Instance = JsonUtility.FromJson<AppData>(json);
        }
    }

    //切到后台时存档
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            SetString(appDataKey, JsonUtility.ToJson(AppData.Instance));
        }
    }

    //退出时存档
    private void OnApplicationQuit()
    {
        // Quitting reuses the pause path with pause true, so both save AppData the same way.
        OnApplicationPause(true);
    }

    public int GetInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public string GetString(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }
}
