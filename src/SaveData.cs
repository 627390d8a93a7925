// SKELETON
using System;

public static class SaveData
{
    public static int GetInt(string key) { throw new System.NotImplementedException(); }
    public static void SetInt(string key, int value) { throw new System.NotImplementedException(); }
    public static string GetString(string key) { throw new System.NotImplementedException(); }
    public static void SetString(string key, string value) { throw new System.NotImplementedException(); }
    public static bool GetBool(string key) { throw new System.NotImplementedException(); }
    public static void SetBool(string key, bool value) { throw new System.NotImplementedException(); }
    public static DateTime GetDateTime(string key) { throw new System.NotImplementedException(); }
    public static void SetDateTime(string key, DateTime value) { throw new System.NotImplementedException(); }
    public static string[] GetStringArray(string key) { throw new System.NotImplementedException(); }
    public static void SetStringArray(string key, string[] value) { throw new System.NotImplementedException(); }
}
