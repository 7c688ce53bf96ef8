/*
 * Shows one marker per battle of the player's current arena level, coloured by outcome. The
 * level's total battle count comes from CSVArenaLevel, and each marker is gray for a battle not
 * yet fought, green for a won one and red for a lost one. SetData stores the arena data and
 * redraws. Markers are cloned from a hidden template into a grid and reused on later calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using sanguoprotocol;

/// <summary>
/// 竞技场战斗次数计数器
/// </summary>
public class UIArenaBattleCount : MonoBehaviour 
{
    public UISprite m_kSprItem;
    public UIGrid m_kGrid;

    private List<UISprite> m_kSprList = new List<UISprite>();
    /// <summary>
    /// Last data passed to SetData; RefreshUI reads the level, the played count and the win flags
    /// from it.
    /// </summary>
    private ArenaAesst m_kArenaData;   


    public void SetData(ArenaAesst data)
    {
        // Null data leaves the previous display and visibility unchanged.
        if (null == data) 
            return;

        m_kArenaData = data;
        RefreshUI();
        gameObject.SetActive(true);        
    }

    void RefreshUI()
    {
        CSVArenaLevel.Item item = CSVArenaLevel.Instance().GetItem(m_kArenaData.iArenaLevel);

        if (null == item) 
            return;

        int iTotalBattleCount = item.nTotalBattleCount;
        int iAddChildCount = 0;

        if (null == m_kSprList)
        {
            iAddChildCount = iTotalBattleCount;
        }
        else if(null != m_kSprList && m_kSprList.Count < iTotalBattleCount)
        {
            // Markers are only ever added, never removed, so the list keeps every marker made so
            // far; e.g. 3 existing markers and a total of 5 adds 2.
            iAddChildCount = iTotalBattleCount - m_kSprList.Count;
        }      
               
        // Clones made below copy this inactive template, which is why the second loop switches
        // each marker on.
        m_kSprItem.gameObject.SetActive(false);
      
        for (int i = 0; i < iAddChildCount; ++i )
        {  
            GameObject childObj = NGUITools.AddChild(m_kGrid.gameObject , m_kSprItem.gameObject);
            UISprite icon = childObj.GetComponent<UISprite>();
            if (icon == null)
            {
                // A clone without a UISprite stops the redraw here, so the colouring and grid
                // layout below are skipped.
                return;
            }
            m_kSprList.Add(icon);
        }

        for (int i = 0; i < m_kSprList.Count; ++i)
        {
            m_kSprList[i].gameObject.SetActive(true);
            
            bool bWin = BitOperator.GetBitFlag(m_kArenaData.iAdvancedBattleWinCount, i + 1);

            // i counts from zero, so with iAdvancedBattleCount 3 markers 0 to 2 are played and
            // marker 3 onward is gray; a played marker takes its win flag from position i + 1.
            if (i > m_kArenaData.iAdvancedBattleCount - 1 ) 
            {
                m_kSprList[i].spriteName = "bt_gray";
            }
            else if (bWin)
            {
                m_kSprList[i].spriteName = "bt_green";
            }
            else
            {
                m_kSprList[i].spriteName = "bt_red";
            }
            
            m_kSprList[i].transform.localScale = new Vector3(40F, 40F, 1F);
        } 

        // 向左偏移sprite等list的1/2(根据list大小)长度
        m_kGrid.transform.localPosition = new Vector3(-(iTotalBattleCount / 2) * m_kSprItem.transform.localScale.x , 0F, -2F);

        // Force Repositioon
        m_kGrid.repositionNow = true;              
    }
}
