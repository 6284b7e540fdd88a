// Stand-in for the PlayerPrefsX helper: string arrays kept in UnityEngine.PlayerPrefs as one JSON array string.
using System.Text.Json;
using UnityEngine;

public static class PlayerPrefsX
{
    /// <summary>The array saved under the key, exactly as saved; an empty array when none was.</summary>
    public static string[] GetStringArray(string key)
    {
        if (!PlayerPrefs.HasKey(key)) return new string[0];
        try { return JsonSerializer.Deserialize<string[]>(PlayerPrefs.GetString(key, "[]")) ?? new string[0]; }
        catch (JsonException) { return new string[0]; }
    }

    /// <summary>Saves the array (null saves an empty one).</summary>
    public static void SetStringArray(string key, string[] stringArray)
    {
        PlayerPrefs.SetString(key, JsonSerializer.Serialize(stringArray ?? new string[0]));
    }
}
