/*
 * Looks texts up by key and formats them with the given arguments. The file is read once, on the
 * first call, and stays cached afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by key from Resources/English.txt (key=text lines); {0} takes the first argument.
/// </summary>
public static class LocalizationManager
{
    private static Dictionary<string, string> texts;

    public static string GetText(string key, params object[] args)
    {
        if (texts == null)
        {
            texts = new Dictionary<string, string>();
            foreach (string line in Resources.Load<TextAsset>("English").text.Split('\n'))
            {
                int split = line.IndexOf('=');
                // Lines without '=' or starting with it are skipped; a later line with the same
                // key replaces an earlier one.
                if (split > 0)
                    texts[line.Substring(0, split)] = line.Substring(split + 1).TrimEnd('\r');
            }
        }
        string text;
        // An unknown key comes back as the key itself, unformatted.
        return texts.TryGetValue(key, out text) ? string.Format(text, args) : key;
    }
}
