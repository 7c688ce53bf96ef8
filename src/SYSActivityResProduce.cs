/*
 * Holds two numbers for the resource-mine activity, read once from CSV. The first space-separated
 * field of strParam1's first '|' segment becomes the plunder parameter and the second field
 * becomes the rate parameter. The getters return both values unchanged. Server info and game
 * events are accepted and ignored.
 */
using System;
using System.Globalization;
using sanguoprotocol;
using ProtoBuf;

// 资源矿
public class SYSActivityResProduce : SYSAcivityBase
{
    float m_fPlunderParam;
    float m_fRateParam;
    
    public override bool InitEx(CSVActivity.Item rItem)
    {
        string[] strList = rItem.strParam1.Split('|');
        if (strList.Length <= 0)
        {
            return false;
        }

        // Fields beyond the second are ignored, and a missing second field leaves the rate at 0;
        // for "0.5 1.2|x" plunder is 0.5 and rate is 1.2.
        string[] strValueList = strList[0].Split(' ');

        for (int i = 0; i < strValueList.Length; i++)
        {
            if (0 == i)
            {
                // Convert.ToSingle throws on text that is not a number, and here it uses the invariant
                // culture's decimal separator.
                m_fPlunderParam = Convert.ToSingle(strValueList[i], CultureInfo.InvariantCulture);
            }
            else if (1 == i)
            {
                m_fRateParam = Convert.ToSingle(strValueList[i], CultureInfo.InvariantCulture);
            }
        }

        return true;
    }
            
    public override bool SetInfoEx(ActivityInfoData rItem)
    {
        return true;
    }

    public override void OnAcivityEvent(sanguoprotocol.GameEvent kGameEvent)
    {
        return;
    }

    public float GetActivityPlunderParam()
    {
        return m_fPlunderParam;
    }

    public float GetActitivyRateParam()
    {
        return m_fRateParam;
    }


}
