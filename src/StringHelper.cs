/*
 * Static text helpers: round-tripping through UTF-8, wrapping text in a bracketed hex colour tag,
 * formatting that survives bad arguments, compact and grouped number display, and applying
 * transform values found in a tagged string. SetTransform calls the five String2* wrappers, and
 * each one passes its own tag pattern to String2Vector.
 */
using System;
using UnityEngine;

public partial class StringHelper 
{
    /// <summary>
    /// Each pattern matches a two-letter tag followed by three '#'-separated values in parentheses,
    /// e.g. ps(1#2#3). Each value is captured as a group and may hold anything except '#'.
    /// </summary>
    private static string POSITION_PATTERN = @"ps\(([^#]+)#([^#]+)#([^#]+)\)";
    private static string LOCAL_POSITION_PATTERN = @"lp\(([^#]+)#([^#]+)#([^#]+)\)";
    private static string ROTATION_PATTERN = @"rt\(([^#]+)#([^#]+)#([^#]+)\)";
    private static string LOCAL_ROTATION_PATTERN = @"lr\(([^#]+)#([^#]+)#([^#]+)\)";
    private static string LOCAL_SCALE_PATTERN = @"ls\(([^#]+)#([^#]+)#([^#]+)\)";

	private static long[] m_numberShorthandInterval = new long[] {100000000000,100000000,100000};
	private static string[] m_numberShorthandStr = new string[] {"g","m","k"};
    
    public static string GetUTF_8(string str)
    {
        // Encodes to UTF-8 bytes and decodes them with the same encoding, so the result is the
        // text as it comes out of a UTF-8 round trip.
        System.Text.Encoding encoding = System.Text.Encoding.UTF8;
        byte[] buffer = encoding.GetBytes(str);
        return System.Text.Encoding.UTF8.GetString(buffer);
    }

    /// <summary>
    /// 根据RGBA颜色值获得一个带颜色的文本
    /// </summary>
    public static string GetRgbaTextStr(string content,int[] colorRGBA,bool rgb = false)
    {
        // Exactly four entries are required even when rgb is true; any other length gives an empty
        // string.
        if (colorRGBA.Length != 4)
        {
            return string.Empty;
        }

        string colorStr = string.Empty;
        int conLength = 4;
        if (rgb)
        {
            conLength = 3;
        }
        for (int i = 0; i < conLength; ++i)
        {
            // Each channel becomes uppercase hex padded to two digits. For example, {255,0,16,255}
            // gives FF0010FF, or FF0010 with rgb set, and the result reads [FF0010]content[-].
            string str = colorRGBA[i].ToString("X");
            if(str.Length < 2)
            {
                colorStr += "0";
            }
                colorStr += str;
        }

        return "[" + colorStr + "]" + content + "[-]";
    }

    public static string SafeStringFormat(string format, params object[] args)
    {
        string result;
        try
        {
            result = string.Format(format, args);
        }
        catch (Exception)
        {
            // On any formatting exception the argument count is logged and the unformatted format
            // string is returned.
            Debug.LogError("Format:" + format + " args count:" + (args == null ? 0 : args.Length));
            result = format;
        }
        return result;
    }

	public static string NumberShorthand(long number) 
	{
		int numberCount = m_numberShorthandInterval.Length;
		int numberShorthandStrCount = m_numberShorthandStr.Length;
		if( numberCount != numberShorthandStrCount )
		{
			return string.Empty;
		}
		for(int i = 0; i < numberCount; ++i)
		{
			if(m_numberShorthandInterval[i] <= number)
			{
				// The thresholds are checked from the largest down, and dividing by a hundredth of
				// the threshold keeps two extra digits. For example, 250000 reaches 100000, is
				// divided by 1000 and gives 250k, while 1500000000 gives 1500m. Numbers below
				// 100000 are returned unchanged.
				number /= (m_numberShorthandInterval[i]/100);
				return number.ToString()+m_numberShorthandStr[i];
			}
		}
		return number.ToString();
	}

	public static string NumberSpilt(long num)
	{
		string strNum = num.ToString();
		strNum = decimal.Parse(strNum).ToString("#,##0");
		return strNum;
	}

    public static void SetTransform(Transform t, string str)
    {
        Vector3 vec = new Vector3();
        Vector3 localVec = new Vector3();
        Vector3 localRot = new Vector3();
        Vector3 localSca = new Vector3();
        Vector3 eulerAngle = new Vector3();

        // Each tag is looked up on its own, so a string may carry any subset, and a property is
        // written only when its parse returns true. Position is set before localPosition and
        // rotation before localRotation, so when both are present the local value is written last.
        // Rotations are Euler angles in degrees.
        if (String2Position(str, out vec))
        {
            t.position = vec;
        }
        if (String2LocalPosition(str, out localVec))
        {
            t.localPosition = localVec;
        }
        if (String2Rotation(str, out localRot))
        {
            t.rotation = Quaternion.Euler(localRot);
        }
        if (String2LocalRotation(str, out eulerAngle))
        {
            t.localRotation = Quaternion.Euler(eulerAngle);
        }
        if (String2LocalScale(str, out localSca))
        {
            t.localScale = localSca;
        }
    }

    public static bool String2Position(string str, out Vector3 vec)
    {
        return String2Vector(POSITION_PATTERN, str, out vec);
    }

    public static bool String2LocalPosition(string str, out Vector3 vec)
    {
        return String2Vector(LOCAL_POSITION_PATTERN, str, out vec);
    }

    public static bool String2Rotation(string str, out Vector3 vec)
    {
        return String2Vector(ROTATION_PATTERN, str, out vec);
    }

    public static bool String2LocalRotation(string str, out Vector3 vec)
    {
        return String2Vector(LOCAL_ROTATION_PATTERN, str, out vec);
    }
    public static bool String2LocalScale(string str, out Vector3 vec)
    {
        return String2Vector(LOCAL_SCALE_PATTERN, str, out vec);
    }
}
