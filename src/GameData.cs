using UnityEngine;

/// <summary>
/// 本地存档：按 key 读写 PlayerPrefs。
/// </summary>
public class GameData : MonoBehaviour
{
    public static GameData _instance;

    private void Awake()
    {
        _instance = this;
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
