/*
 * Fills one row of the arena ranking list with rank, name and two level strings, and highlights
 * the row that belongs to the player.
 */
using UnityEngine; 

public class UIArenaRankItem : MonoBehaviour 
{
    public UILabel m_kLabZhanliLevel;
    public UILabel m_kLabBattleLevel;
    public UILabel m_kLabName;
    public UILabel m_kIndex;

    // Use this for initialization
    void Start () 
    {
	
	}

    public void SetData(bool is_self, int Index, string strName, string strZhanliLevel, string strBattleLevel)
    {
        // NGUI colour tag; placed at the start of a label's text, it colours all the text that
        // follows.
        string strColor = "[FFCC33]";

        // 排名
        m_kIndex.text = Index.ToString();
        m_kLabName.text = strName;
        m_kLabZhanliLevel.text = strZhanliLevel;
        m_kLabBattleLevel.text = strBattleLevel;

        // 如果自身味md提升颜色
        if(is_self)
        {
            m_kIndex.text = strColor + m_kIndex.text;
            m_kLabName.text = strColor + m_kLabName.text;
            m_kLabZhanliLevel.text = strColor + m_kLabZhanliLevel.text;
            m_kLabBattleLevel.text = strColor + m_kLabBattleLevel.text;
        }
        else
        {
            m_kIndex.text = m_kIndex.text;
            m_kLabName.text = m_kLabName.text;
            m_kLabZhanliLevel.text = m_kLabZhanliLevel.text;
            m_kLabBattleLevel.text = m_kLabBattleLevel.text;
        }
    }
}
