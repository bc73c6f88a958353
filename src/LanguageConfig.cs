using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LanguageInfo
{
    public string key;
    //与 languages 顺序一致的各语言文本
    public List<string> texts;
}

/// <summary>
/// 多语言配置表：Key 列加每种语言一列，列名是 SystemLanguage 的名字（如 ChineseSimplified、English）。
/// </summary>
public class LanguageConfig : ScriptableObject, IConfig
{
    public List<string> languages = new List<string>();
    public List<LanguageInfo> languageInfos = new List<LanguageInfo>();

    /// <summary>
    /// The text of key in that language; the first language when the table has no column for it,
    /// the key itself when no row has the key.
    /// </summary>
    public string GetString(string key, SystemLanguage language)
    {
        LanguageInfo info = languageInfos.Find(item => item.key == key);
        if (info == null)
        {
            return key;
        }
        int index = languages.IndexOf(language.ToString());
        return info.texts[index < 0 ? 0 : index];
    }

    public void ReSetData(List<string> headContents, List<List<string>> data)
    {
        int keyIndex = headContents.IndexOf("Key");
        languages = new List<string>(headContents);
        languages.RemoveAt(keyIndex);
        languageInfos.Clear();
        foreach (List<string> row in data)
        {
            LanguageInfo info = new LanguageInfo();
            info.key = row[keyIndex];
            info.texts = new List<string>(row);
            info.texts.RemoveAt(keyIndex);
            languageInfos.Add(info);
        }
    }
}
