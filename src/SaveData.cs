using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Typed access to PlayerPrefs. Unset keys read as 0 (or the default given), false, string.Empty,
/// DateTime.MinValue or an empty array.
/// </summary>
public static class SaveData
{
    public static int GetInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static string GetString(string key)
    {
        return PlayerPrefs.GetString(key, string.Empty);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static bool GetBool(string key)
    {
        return PlayerPrefs.GetInt(key, 0) != 0;
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    /// <summary>
    /// Saved as "ticks|kind", which gives back the same value; ToBinary would shift a local time if
    /// the UTC offset changed in between.
    /// </summary>
    public static DateTime GetDateTime(string key)
    {
        string saved = GetString(key);
        if (saved.Length == 0)
        {
            return DateTime.MinValue;
        }
        string[] parts = saved.Split('|');
        return new DateTime(long.Parse(parts[0], CultureInfo.InvariantCulture), (DateTimeKind)int.Parse(parts[1], CultureInfo.InvariantCulture));
    }

    public static void SetDateTime(string key, DateTime value)
    {
        SetString(key, value.Ticks.ToString(CultureInfo.InvariantCulture) + "|" + (int)value.Kind);
    }

    /// <summary>
    /// The count is saved under the key itself and element i under key + "." + i.
    /// </summary>
    public static string[] GetStringArray(string key)
    {
        string[] values = new string[GetInt(key)];
        for (int i = 0; i < values.Length; i++)
        {
            values[i] = GetString(ElementKey(key, i));
        }
        return values;
    }

    public static void SetStringArray(string key, string[] value)
    {
        int oldCount = GetInt(key);
        for (int i = value.Length; i < oldCount; i++)
        {
            PlayerPrefs.DeleteKey(ElementKey(key, i));
        }
        for (int i = 0; i < value.Length; i++)
        {
            SetString(ElementKey(key, i), value[i]);
        }
        SetInt(key, value.Length);
    }

    private static string ElementKey(string key, int index)
    {
        return key + "." + index;
    }
}
