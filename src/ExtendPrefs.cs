/*
 * Each method forwards its arguments unchanged to the PlayerPrefs method of the same name and
 * returns its result, so values written here are read back through PlayerPrefs too, and Save and
 * DeleteAll act on that same store.
 */
using UnityEngine;

/// <summary>
/// Static prefs store used by DBHandler; each call hands on to PlayerPrefs.
/// </summary>
public static class ExtendPrefs
{
    public static string[] keys;

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }
    public static int GetInt(string key)
    {
        return PlayerPrefs.GetInt(key);
    }
    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }
    public static float GetFloat(string key)
    {
        return PlayerPrefs.GetFloat(key);
    }
    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }
    public static string GetString(string key)
    {
        return PlayerPrefs.GetString(key);
    }
    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }
    public static void Save()
    {
        // Writing out is left to this call; none of the setters call it.
        PlayerPrefs.Save();
    }
    public static void DeleteAll()
    {
        PlayerPrefs.DeleteAll();
    }
}
