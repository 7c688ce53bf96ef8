using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

public partial class StringHelper
{
    /// <summary>
    /// Reads the three numbers of the first match of pattern in str (e.g. "ps(1#2.5#-3)") into
    /// vec; false, with vec zero, when there is no match or a number does not parse.
    /// </summary>
    private static bool String2Vector(string pattern, string str, out Vector3 vec)
    {
        vec = Vector3.zero;
        if (string.IsNullOrEmpty(str))
        {
            return false;
        }
        Match kMatch = Regex.Match(str, pattern);
        if (!kMatch.Success || kMatch.Groups.Count < 4)
        {
            return false;
        }
        float x, y, z;
        if (!float.TryParse(kMatch.Groups[1].Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out x)
            || !float.TryParse(kMatch.Groups[2].Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out y)
            || !float.TryParse(kMatch.Groups[3].Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out z))
        {
            return false;
        }
        vec = new Vector3(x, y, z);
        return true;
    }
}
