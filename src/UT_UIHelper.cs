using UnityEngine;

/// <summary>
/// Small helpers for label text.
/// </summary>
public class UT_UIHelper
{
    /// <summary>
    /// Wraps text in a colour code and its closing tag, e.g. AddColor("10", "[FF0000]") gives
    /// "[FF0000]10[-]".
    /// </summary>
    public static string AddColor(string strText, string strColor)
    {
        return strColor + strText + "[-]";
    }
}
