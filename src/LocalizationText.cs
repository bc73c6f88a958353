/*
 * A UI Text that replaces each key written between two '#' marks with its localized string. The
 * raw source is kept in keyStr, and the text redraws whenever EventLanguageChange fires while the
 * component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationText : Text
{
    private string keyStr;

    protected override void OnEnable()
    {
        if (EventManager.Instance != null)
        {
            EventManager.Instance.AddEvent(EventKey.EventLanguageChange, RefreshText);
            RefreshText();
        }
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        if (EventManager.Instance != null)
        {
            EventManager.Instance.DelEvent(EventKey.EventLanguageChange, RefreshText);
        }
        base.OnDisable();
    }

    /// <summary>
    /// For example, keyStr "Hi #k#!" yields "Hi " + GetString("k") + "!". When keyStr is empty, the
    /// current text becomes the source, so later redraws reuse the original keys instead of the
    /// translated output.
    /// </summary>
    protected void RefreshText()
    {
        if (string.IsNullOrEmpty(keyStr))
        {
            keyStr = this.text;
        }
        string result = string.Empty;
        // A key value of "-1" means reading is outside a key; any other value, even an empty one,
        // means key characters are being collected. Characters after an unclosed '#' are therefore
        // dropped.
        string key = "-1";
        foreach (var h in keyStr)
        {
            if (h == '#' && key == "-1")
            {
                key = string.Empty;
            }
            else if (h == '#' && key != "-1")
            {
                //解码key
                if (key != string.Empty)
                {
                    result += LocalizationManager.Instance.GetString(key);
                    key = "-1";
                }
            }
            else if (h != '#' && key != "-1")
            {
                key += h;
            }
            else
            {
                result += h;
            }
        }
        this.text = result;
    }

    public void SetText(string str)
    {
        keyStr = str;
        RefreshText();
    }
}
