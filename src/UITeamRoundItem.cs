/*
 * Shows the title image for one cup round. SetRound stores the round and loads the matching
 * texture, and values outside 0 to 3 leave the item at round −1 with no texture loaded.
 */
using UnityEngine;
using sanguoprotocol;

public class UITeamRoundItem : MonoBehaviour
{
    const int maxround = 4;
    private const string TexturePath = "UI/CupTeam/";
    public int m_nRound
    {
        get;
        private set;
    }
    public UITexture m_kTexBig;

    private string[] roundtex = new string[maxround]
    {
	    "Finals_00_Tex","Finals_01_Tex","Finals_02_Tex","Finals_03_Tex"
    };

    void Awake()
    {
        m_nRound = -1;
    }

    public void SetRound(int round)
    {
        if(round >= maxround || round < 0)
        {
            return;
        }
        
        m_nRound = round;

        RenderUtility.LoadUITexture(m_kTexBig, TexturePath + roundtex[round], RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
    }
	
}
