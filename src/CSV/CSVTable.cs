using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Shared part of every CSVXxx table. CsvManager.PreloadAssets stores the table's text in _asset
/// and sets IsLoaded; the first Instance() call then reads the rows. The first line of the file is
/// the header: each column is named after a public field of the table's Item, columns with no such
/// field are skipped. Every other line is one row, keyed by its first column, which must be a whole
/// number. A cell is read as the field's type: int, float, double, long, bool ("1" or "true"),
/// string, or an array or List of those, whose elements are separated by ARRAY_SEPERATOR. A field
/// with no cell, or an empty one, reads as empty: 0, false, an empty string, an empty array or
/// List, or the array its initialiser made.
/// </summary>
public class CSVTable<T, TItem> where T : CSVTable<T, TItem>, new() where TItem : class, new()
{
    public const char ARRAY_SEPERATOR = '|';

    public static TextAsset _asset = null;
    public static bool IsLoaded = false;

    static T ms_kInstance = null;

    /// <summary>
    /// Rows by the id in their first column, in file order.
    /// </summary>
    public Dictionary<int, TItem> m_kItems = new Dictionary<int, TItem>();

    /// <summary>
    /// The asset the rows were read from, so that a table asked for before its text was stored is
    /// read again once the text is there.
    /// </summary>
    TextAsset m_kLoadedAsset = null;

    public static T Instance()
    {
        if (ms_kInstance == null)
        {
            ms_kInstance = new T();
            ms_kInstance.Load(_asset);
        }
        else if (_asset != null && ms_kInstance.m_kLoadedAsset != _asset)
        {
            ms_kInstance.Load(_asset);
        }
        return ms_kInstance;
    }

    /// <summary>
    /// Null when no row has this id.
    /// </summary>
    public TItem GetItem(int id)
    {
        TItem kItem = null;
        m_kItems.TryGetValue(id, out kItem);
        return kItem;
    }

    /// <summary>
    /// What kRead takes from the row with this id, put in value; false when no row has this id,
    /// and value is left as it was.
    /// </summary>
    protected bool ReadItem<TValue>(int id, Func<TItem, TValue> kRead, ref TValue value)
    {
        TItem kItem = GetItem(id);
        if (kItem == null)
        {
            return false;
        }
        value = kRead(kItem);
        return true;
    }

    void Load(TextAsset kAsset)
    {
        string strName = typeof(T).Name;
        m_kItems.Clear();
        m_kLoadedAsset = kAsset;
        if (kAsset == null)
        {
            Debug.LogError(strName + " is used before its text is loaded");
            return;
        }

        List<string> vstrLine = new List<string>();
        using (StringReader sr = new StringReader(kAsset.text))
        {
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                if (line.Trim().Length > 0)
                {
                    vstrLine.Add(line);
                }
            }
        }
        if (vstrLine.Count == 0)
        {
            Debug.LogError(strName + " has no header row");
            return;
        }

        string[] arrHeader = CSVReader.SplitCsvLine(vstrLine[0].TrimStart('\uFEFF'));
        FieldInfo[] arrFields = new FieldInfo[arrHeader.Length];
        for (int i = 0; i < arrHeader.Length; ++i)
        {
            arrFields[i] = typeof(TItem).GetField(arrHeader[i].Trim(), BindingFlags.Public | BindingFlags.Instance);
        }

        for (int nLine = 1; nLine < vstrLine.Count; ++nLine)
        {
            string[] arrCells = CSVReader.SplitCsvLine(vstrLine[nLine]);
            int nId;
            if (!int.TryParse(arrCells[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out nId))
            {
                Debug.LogError(string.Format("{0} line {1}: the id \"{2}\" is not a number", strName, nLine + 1, arrCells[0]));
                continue;
            }
            if (m_kItems.ContainsKey(nId))
            {
                Debug.LogError(string.Format("{0} line {1}: id {2} is duplicated", strName, nLine + 1, nId));
                continue;
            }

            TItem kItem = NewItem();
            for (int i = 0; i < arrFields.Length && i < arrCells.Length; ++i)
            {
                if (arrFields[i] == null || arrCells[i].Length == 0)
                {
                    continue;
                }
                try
                {
                    SetField(kItem, arrFields[i], arrCells[i]);
                }
                catch (Exception ex)
                {
                    Debug.LogError(string.Format("{0} id {1}: column {2} can't take \"{3}\": {4}", strName, nId, arrHeader[i], arrCells[i], ex.Message));
                }
            }
            m_kItems.Add(nId, kItem);
        }
    }

    /// <summary>
    /// A row with its strings, arrays and Lists set to empty ones, so that callers comparing with
    /// string.Empty or reading Length find no null.
    /// </summary>
    static TItem NewItem()
    {
        TItem kItem = new TItem();
        FieldInfo[] arrFields = typeof(TItem).GetFields(BindingFlags.Public | BindingFlags.Instance);
        for (int i = 0; i < arrFields.Length; ++i)
        {
            Type kType = arrFields[i].FieldType;
            if (arrFields[i].GetValue(kItem) != null)
            {
                continue;
            }
            if (kType == typeof(string))
            {
                arrFields[i].SetValue(kItem, string.Empty);
            }
            else if (kType.IsArray)
            {
                arrFields[i].SetValue(kItem, Array.CreateInstance(kType.GetElementType(), 0));
            }
            else if (kType.IsGenericType && kType.GetGenericTypeDefinition() == typeof(List<>))
            {
                arrFields[i].SetValue(kItem, Activator.CreateInstance(kType));
            }
        }
        return kItem;
    }

    static void SetField(TItem kItem, FieldInfo kField, string strCell)
    {
        Type kType = kField.FieldType;
        if (kType.IsArray)
        {
            Type kElement = kType.GetElementType();
            string[] arrParts = strCell.Split(ARRAY_SEPERATOR);
            Array kArray = kField.GetValue(kItem) as Array;
            if (kArray == null || kArray.Length == 0)
            {
                // No preset size: the array is as long as the cell's list.
                kArray = Array.CreateInstance(kElement, arrParts.Length);
                kField.SetValue(kItem, kArray);
            }
            // A preset array keeps its size: missing elements stay as they are, extra ones are
            // dropped.
            for (int i = 0; i < arrParts.Length && i < kArray.Length; ++i)
            {
                kArray.SetValue(ParseValue(kElement, arrParts[i]), i);
            }
        }
        else if (kType.IsGenericType && kType.GetGenericTypeDefinition() == typeof(List<>))
        {
            Type kElement = kType.GetGenericArguments()[0];
            IList kList = (IList)Activator.CreateInstance(kType);
            string[] arrParts = strCell.Split(ARRAY_SEPERATOR);
            for (int i = 0; i < arrParts.Length; ++i)
            {
                kList.Add(ParseValue(kElement, arrParts[i]));
            }
            kField.SetValue(kItem, kList);
        }
        else
        {
            kField.SetValue(kItem, ParseValue(kType, strCell));
        }
    }

    static object ParseValue(Type kType, string strValue)
    {
        if (kType == typeof(string))
        {
            return strValue;
        }
        string strTrimmed = strValue.Trim();
        if (kType == typeof(bool))
        {
            return strTrimmed == "1" || string.Compare(strTrimmed, "true", StringComparison.OrdinalIgnoreCase) == 0;
        }
        if (strTrimmed.Length == 0)
        {
            return Activator.CreateInstance(kType);
        }
        if (kType == typeof(int))
        {
            return int.Parse(strTrimmed, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }
        if (kType == typeof(float))
        {
            return float.Parse(strTrimmed, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
        if (kType == typeof(double))
        {
            return double.Parse(strTrimmed, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
        if (kType == typeof(long))
        {
            return long.Parse(strTrimmed, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }
        return Convert.ChangeType(strTrimmed, kType, CultureInfo.InvariantCulture);
    }
}
