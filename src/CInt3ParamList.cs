using System.Collections.Generic;

/// <summary>
/// A list of number triples read from a table string: the triples are separated by ';' and the
/// three numbers of a triple by '|' (or ',' or spaces); a triple with fewer numbers leaves the
/// rest 0, and text that is not a number reads as 0.
/// </summary>
public class CInt3ParamList
{
    private List<SParamData3> m_kList = new List<SParamData3>();

    public void SetData(string strData)
    {
        m_kList.Clear();
        if (string.IsNullOrEmpty(strData))
        {
            return;
        }
        string[] arrEntries = strData.Split(';');
        for (int i = 0; i < arrEntries.Length; ++i)
        {
            string[] arrValues = arrEntries[i].Split(new char[] { '|', ',', ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (arrValues.Length == 0)
            {
                continue;
            }
            SParamData3 kData = new SParamData3();
            kData.m_iParam1 = ParseAt(arrValues, 0);
            kData.m_iParam2 = ParseAt(arrValues, 1);
            kData.m_iParam3 = ParseAt(arrValues, 2);
            m_kList.Add(kData);
        }
    }

    public List<SParamData3> GetList()
    {
        return m_kList;
    }

    private static int ParseAt(string[] arrValues, int nIndex)
    {
        int nValue = 0;
        if (nIndex < arrValues.Length)
        {
            int.TryParse(arrValues[nIndex], out nValue);
        }
        return nValue;
    }
}
