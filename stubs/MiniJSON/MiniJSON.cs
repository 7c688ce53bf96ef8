// Stand-in for the MiniJSON helper (not that code): decodes a JSON text into the plain collections
// the game's callers read (objects as Hashtable, arrays as ArrayList, numbers as double, and string,
// bool and null as themselves). The parsing is LitJson's.
using System.Collections;
using LitJson;

public class MiniJSON
{
    /// <summary>
    /// The decoded value, or null when the text is empty or not valid JSON.
    /// </summary>
    public static object jsonDecode(string json)
    {
        if (string.IsNullOrEmpty(json))
        {
            return null;
        }
        JsonData kData;
        try
        {
            kData = JsonMapper.ToObject(json);
        }
        catch (JsonException)
        {
            return null;
        }
        return ToPlain(kData);
    }

    private static object ToPlain(JsonData kData)
    {
        if (kData == null)
        {
            return null;
        }
        switch (kData.GetJsonType())
        {
            case JsonType.Object:
                {
                    Hashtable kTable = new Hashtable();
                    foreach (string strKey in kData.Keys)
                    {
                        kTable[strKey] = ToPlain(kData[strKey]);
                    }
                    return kTable;
                }
            case JsonType.Array:
                {
                    ArrayList kList = new ArrayList();
                    for (int i = 0; i < kData.Count; ++i)
                    {
                        kList.Add(ToPlain(kData[i]));
                    }
                    return kList;
                }
            case JsonType.String:
                return (string)kData;
            case JsonType.Int:
                return (double)(int)kData;
            case JsonType.Long:
                return (double)(long)kData;
            case JsonType.Double:
                return (double)kData;
            case JsonType.Boolean:
                return (bool)kData;
        }
        return null;
    }
}
