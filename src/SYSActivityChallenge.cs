using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Faction challenge event: the table picks which factions the challenge is open to.
/// </summary>
public class SYSActivityChallenge : SYSAcivityBase
{
    private const int Country_Num = 4;      //阵营数量
    //是否可用
    private List<int> m_nCountry = new List<int>();	      

	public SYSActivityChallenge()
	{

	}

    // 读表
    public override bool InitEx(CSVActivity.Item rItem)
    {
        // Mode 1 opens all factions 1 to 4; modes 2 to 5 open a single faction, each being the
        // mode minus one. Other values leave the list empty.
        switch (rItem.nParam1)
        {
            case 1:
                {
                    for (int i = 1; i <= Country_Num; i++ )
                    {
                        m_nCountry.Add(i);
                    }                
                }
                break;
            case 2:
                m_nCountry.Add(1);
                break;
            case 3:
                m_nCountry.Add(2);
                break;
            case 4:
                m_nCountry.Add(3);
                break;
            case 5:
                m_nCountry.Add(4);
                break;
        }
        return true;
    }
    public List<int> GetActivityState()
    {
        return m_nCountry;
    }
    public int GetCountryNum()
    {
        return Country_Num;
    }
}
