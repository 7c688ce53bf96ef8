/*
 * Fills one battle-record row. The record time becomes a short date-time string, side and battle
 * type choose a label text, and three record counts are written to their labels before the row is
 * shown.
 */
using UnityEngine;
using sanguoprotocol;
using System;

public class UICupCountryFightResultItem : MonoBehaviour
{
    public UILabel m_kLabTime;

    public UILabel m_kLabType;

    public UILabel m_kLabKill;

    public UILabel m_kLabDestroy;

    public UILabel m_kLabReward;

    private CCSelfBRecord m_kData;

	void Start () {
	
	}

    public void SetData(CCSelfBRecord data)
    {
		m_kData = data;
        // Month, day and hour are written unpadded and only the minute is padded. For example,
        // January 3rd at 9:05 gives "1/3 9:05".
        DateTime temp = UT_TimeSystem.CTimeToDate((ulong)m_kData.time);
        string strTime = temp.Month + "/" + temp.Day + " " + temp.Hour + ":" + FormatTime(temp.Minute);
        m_kLabTime.text = strTime;
        m_kLabType.text = GetBattleTypeDesc(m_kData.side, m_kData.battleType);
        m_kLabKill.text = m_kData.playerDmgs.ToString();
        m_kLabDestroy.text = m_kData.chengfangDmgs.ToString();
		m_kLabReward.text = m_kData.zhangong.ToString();
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Type 1 gets a different text for side 0 than for any other side. Type 0 gets the same text
    /// on both sides. Any other type returns an empty string.
    /// </summary>
    string GetBattleTypeDesc(int nSide, int nType)
    {
        string strType = string.Empty;

        if (nSide == 0)
        {
            switch (nType)
            {
                case 1:
                    strType = ConstString.UI_GuildFlag_Text08;
                    break;
                case 0:
                    strType = ConstString.UI_GuildFlag_Text10;
                    break;
            }
        }
        else
        {
            switch (nType)
            {
                case 1:
                    strType = ConstString.UI_GuildFlag_Text09;
                    break;
                case 0:
                    strType = ConstString.UI_GuildFlag_Text10;
                    break;
            }
        }

        return strType;
    }

    /// <summary>
    /// Pads values below ten to two digits: 7 gives "07" and 42 gives "42".
    /// </summary>
    string FormatTime(int nNum)
    {
        string strTemp = string.Empty;

        if (nNum < 10)
        {
            strTemp = "0" + nNum;
        }
        else
        {
            strTemp = nNum.ToString();
        }

        return strTemp;
    }
}
