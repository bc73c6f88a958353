/*
 * Holds the current language, starting from the device's system language in Awake, and resolves
 * keys through languageConfig. ChangeLanguage swaps the language and fires EventLanguageChange so
 * enabled LocalizationText components redraw.
 */
using UnityEngine;

public class LocalizationManager : MonoSingleton<LocalizationManager>
{
    public LanguageConfig languageConfig;

    /// <summary>
    /// 当前语言
    /// </summary>
    public SystemLanguage language;

    public override void Awake()
    {
        language = Application.systemLanguage;
        base.Awake();
    }

    public string GetString(string key)
    {
        Debug.Log(key);
        Debug.Log(language);
        return languageConfig.GetString(key, language);
    }

    /// <summary>
    /// 切换语言
    /// </summary>
    /// <param name="_language">指定语言</param>
    public void ChangeLanguage(SystemLanguage _language)
    {
        language = _language;
        EventManager.Instance.TriggerEvent(EventKey.EventLanguageChange);
    }
}
