/*
 * Holds the sensitive word table in lower case and offers a case-insensitive substring check and
 * an in-place masking filter. Init must run after CSVSensitiveWord is loaded; calling it again
 * appends every word a second time.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
//敏感字系统
public class SYSSensitiveWord : Singleton<SYSSensitiveWord>{
    /// <summary>
    /// Only holds the last string passed to CheckSensitiveWord.
    /// </summary>
    string strName ;
    List<string> listSensitiveWord = new List<string>();
    public SYSSensitiveWord()
    {
       
    }

    public void Init()
    {
        foreach (var item in CSVSensitiveWord.Instance().m_kItems)
        {
            string str = item.Value.strTitle.ToLower();
            listSensitiveWord.Add(str);
        }
    }

    public bool CheckSensitiveWord(string str)
    {
        strName = str;
        foreach (var item in listSensitiveWord)
        {
            if (strName.ToLower().Contains(item))
            {
                return true;
            }
        }
        return false;
    }

    public void FilterSensitiveWord(ref string str)
    {
        foreach (var item in listSensitiveWord)
        {
            if (item == ConstString.GeneralName)
            {
                // Words listed after the entry equal to ConstString.GeneralName are never masked,
                // though CheckSensitiveWord still detects them.
                break;
            }
            if (str.ToLower().Contains(item))
            {
                //屏蔽字屏蔽
                string itemWord = "*";
                for (int i = 1; i < item.Length;++i )
                {
                    itemWord += "*";
                }
                // Regex.Escape makes the word match literally. Each occurrence, in any case,
                // becomes one asterisk per character, so "Abc" in the text becomes "***".
                str = Regex.Replace(str, Regex.Escape(item), itemWord, RegexOptions.IgnoreCase);
            }
        }
    }

    public void Exit()
    {

    }
}
