using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The game's saved values, kept in PlayerPrefs. Bools are saved as the ints 1 and 0 and dates as
/// round-trip strings, so get_int and get_string read them too.
/// </summary>
public static class SaveSystem
{
    public static int get_int(string key, int default_value = 0)
    {
        return PlayerPrefs.GetInt(key, default_value);
    }

    public static void set_int(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static float get_float(string key, float default_value = 0f)
    {
        return PlayerPrefs.GetFloat(key, default_value);
    }

    public static void set_float(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public static string get_string(string key, string default_value = "")
    {
        return PlayerPrefs.GetString(key, default_value);
    }

    public static void set_string(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static bool get_bool(string key, bool default_value = false)
    {
        return get_int(key, default_value ? 1 : 0) != 0;
    }

    public static void set_bool(string key, bool value)
    {
        set_int(key, value ? 1 : 0);
    }

    /// <summary>
    /// Returns default_value when the key is missing or its text is not a date.
    /// </summary>
    public static DateTime get_date(string key, DateTime default_value)
    {
        DateTime date;
        if (DateTime.TryParse(get_string(key), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out date)) {
            return date;
        }
        return default_value;
    }

    public static void set_date(string key, DateTime value)
    {
        set_string(key, value.ToString("o", CultureInfo.InvariantCulture));
    }

    public static bool has_key(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static void delete_key(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }
}
