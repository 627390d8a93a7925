using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The local high score tables, one per HighScoreDataType, best first and at most MaxEntries long.
/// Names and values are saved as two string arrays.
/// </summary>
public static class HighScoreData
{
    private const int MaxEntries = 3;

    /// <summary>
    /// Returns the 0-based rank the entry got, or -1 when it did not make the table. A tie goes
    /// after the entries already there.
    /// </summary>
    public static int AddHighScore(HighScoreDataType dataType, string name, long value)
    {
        List<string> names = new List<string>(SaveData.GetStringArray(NamesKey(dataType)));
        List<long> values = new List<long>(LoadValues(dataType));
        int rank = 0;
        while (rank < values.Count && values[rank] >= value)
        {
            rank++;
        }
        if (rank >= MaxEntries)
        {
            return -1;
        }
        names.Insert(rank, name);
        values.Insert(rank, value);
        if (values.Count > MaxEntries)
        {
            names.RemoveAt(MaxEntries);
            values.RemoveAt(MaxEntries);
        }
        SaveData.SetStringArray(NamesKey(dataType), names.ToArray());
        SaveData.SetStringArray(ValuesKey(dataType), values.ConvertAll(v => v.ToString(CultureInfo.InvariantCulture)).ToArray());
        return rank;
    }

    public static long[] GetValuesForHighScoreData(HighScoreDataType dataType, bool highestFirst)
    {
        long[] values = LoadValues(dataType);
        if (!highestFirst)
        {
            Array.Reverse(values);
        }
        return values;
    }

    public static string[] GetNamesForHighScoreData(HighScoreDataType dataType, bool highestFirst)
    {
        string[] names = SaveData.GetStringArray(NamesKey(dataType));
        if (!highestFirst)
        {
            Array.Reverse(names);
        }
        return names;
    }

    private static long[] LoadValues(HighScoreDataType dataType)
    {
        return Array.ConvertAll(SaveData.GetStringArray(ValuesKey(dataType)), s => long.Parse(s, CultureInfo.InvariantCulture));
    }

    private static string NamesKey(HighScoreDataType dataType)
    {
        return "HighScore." + dataType + ".Names";
    }

    private static string ValuesKey(HighScoreDataType dataType)
    {
        return "HighScore." + dataType + ".Values";
    }
}
