using System.Collections.Generic;

public static class LanguageManager
{
    private static readonly Dictionary<string, string> texts = new Dictionary<string, string>
    {
        { "rate_us", "Enjoying the game? Rate us on the store!" }
    };

    /// <summary>
    /// The text for a key; an unknown key is given back as it is.
    /// </summary>
    public static string GetText(string key)
    {
        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }
}
