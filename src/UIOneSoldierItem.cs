/*
 * Tech panel for one soldier type. It sums stat and special-attack bonuses from the soldier
 * upgrade path and tech paths, and shows per-tech names, icons, level pips, a preview of the next
 * level's bonus and its star cost. SetMiliType picks the type and redraws, Awake hooks the buttons
 * and builds the 2D pip table that refreshUI needs, and Update redraws whenever PlayerData's tech
 * or base-asset dirty flag changes. A tech button click checks the level cap, next level and tech
 * power before calling TechSystem.TechUpgrade, while the soldier button hands over to m_kUIRoot.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIOneSoldierItem : MonoBehaviour
{
    //三个部分：左边的技能树，中间图片区域，右边技能描述区域
    private static string fontColor = "[03A51b]";

    public UITechNew m_kUIRoot;
    //Sprite
    private int m_nDirtyflag = 0;
    private int m_nAssetDirtyflag = 0;
    private EMiliType m_eMilitype;

    /// <summary>
    /// Index i in these arrays is the tech index used throughout, and OnTechUpgrade finds it by
    /// matching the clicked object against m_kTechUpgBtn.
    /// </summary>
    public GameObject[] m_kTechUpgBtn = new GameObject[SoldierTechDef.TECH_COUNT];
    public GameObject[] m_arrTechBtn = new GameObject[SoldierTechDef.TECH_COUNT];

    public UISprite[] m_arrTech1Lvl = new UISprite[SoldierTechDef.MAX_TECH_LEVEL];
    public UISprite[] m_arrTech2Lvl = new UISprite[SoldierTechDef.MAX_TECH_LEVEL];
    public UISprite[] m_arrTech3Lvl = new UISprite[SoldierTechDef.MAX_TECH_LEVEL];
    public UISprite[] m_arrTech4Lvl = new UISprite[SoldierTechDef.MAX_TECH_LEVEL];
    /// <summary>
    /// Unity does not serialize multidimensional arrays, so this [tech, level] table holds no
    /// inspector references until Awake copies rows 0 to 3 from the four arrays above.
    /// </summary>
    public UISprite[,] m_arrTechLvl = new UISprite[SoldierTechDef.TECH_COUNT, SoldierTechDef.MAX_TECH_LEVEL];

    public UILabel[] m_arrTechName = new UILabel[SoldierTechDef.TECH_COUNT];
    public UITexture[] m_arrTechImage = new UITexture[SoldierTechDef.TECH_COUNT];
    /// <summary>
    /// Three bonus-line labels per tech, at i * 3 to i * 3 + 2.
    /// </summary>
    public UILabel[] m_arrTechBonus = new UILabel[SoldierTechDef.TECH_COUNT * 3];
    public UILabel[] m_kResBonus = new UILabel[SoldierTechDef.TECH_COUNT];
            
    public UITexture m_soldierTex;
    public UILabel m_soldierName;
    public UILabel m_totalWuliBonus;
    public UILabel m_totalZhiliBonus;
    public UILabel m_totalBingliBonus;
    public UILabel m_kTotalSpAtkRadiusBonus;
    public UILabel m_kTotalSpAtkBonus;
    public GameObject m_soldierUpgBtn;

    public UITexture[] m_kTechPowerSpr = new UITexture[SoldierTechDef.TECH_COUNT];
    public UILabel[] m_kTechPowerNeed = new UILabel[SoldierTechDef.TECH_COUNT];

    /// <summary>
    /// Index 0 is the unreached-level pip and index j + 1 the pip for reached level j + 1. With
    /// five entries, refreshUI stays in range only while MAX_TECH_LEVEL is at most 4.
    /// </summary>
    private static string[] TechLvlSpr = new string[] {
        "shengjizhishi2",
        "shengjizhishi",
        "shengjizhishi",
        "shengjizhishi",
        "shengjizhishi"
    };
    //基本站着故事的兵
    private static float TexScale = 0.77f;
           
	public void SetMiliType(EMiliType eMilitype)
    {
        m_eMilitype = eMilitype;

        // Only these three types activate m_kResBonus[3] plus one special-attack total label.
        // Other types leave both as they were, and nothing here deactivates them.
        if (m_eMilitype == EMiliType.MT_QiangBing)
        {
            m_kResBonus[3].gameObject.SetActive(true);
            m_kTotalSpAtkBonus.gameObject.SetActive(true);
        }
        else if( m_eMilitype == EMiliType.MT_GongBing )
        {
            m_kResBonus[3].gameObject.SetActive(true);
            m_kTotalSpAtkRadiusBonus.gameObject.SetActive(true);
        }
        else if( m_eMilitype == EMiliType.MT_QiBing )
        {
            m_kResBonus[3].gameObject.SetActive(true);
            m_kTotalSpAtkBonus.gameObject.SetActive(true);
        }
        // Redraws at once so the new type shows without waiting for a dirty flag change.
        refreshUI();
	}

    void Awake()
    {
        for (int i = 0; i < SoldierTechDef.TECH_COUNT; ++i)
        {
            UIEventListener.Get(m_kTechUpgBtn[i]).onClick += OnTechUpgrade;
        }
        UIEventListener.Get(m_soldierUpgBtn).onClick += OnSoldierUpgrade;

        for (int i = 0; i < SoldierTechDef.MAX_TECH_LEVEL; ++i)
        {
            m_arrTechLvl[0, i] = m_arrTech1Lvl[i];
            m_arrTechLvl[1, i] = m_arrTech2Lvl[i];
            m_arrTechLvl[2, i] = m_arrTech3Lvl[i];
            m_arrTechLvl[3, i] = m_arrTech4Lvl[i];
        }
    }

    private void OnTechUpgrade(GameObject kGo)
    {
        // Stays -1 until a match with m_kTechUpgBtn is found below.
        int iTechIndex = -1;
        //given the 4 tech, find the tech index
        for (int i = 0; i < SoldierTechDef.TECH_COUNT; ++i)
        {
            if (kGo == m_kTechUpgBtn[i])
            {
                iTechIndex = i;
                break;
            }
        }

        //if the tech is at the last level, then return,不让在升级。
        if (PlayerData.Instance().GetDataObject<sanguoprotocol.SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[(int)m_eMilitype].itemsLevel[iTechIndex] >= 4)
        {
            // Level 4 is the cap, and the same value gates the soldier upgrade button in
            // refreshUI.
            return;
        }

        CSVTechLevel.Item kTechLevelNextItem = TechSystem.GetNextTechLevelItem(m_eMilitype, iTechIndex);
        if (kTechLevelNextItem == null)
        {
            return;
        }

        // nStar is the tech-power cost of the next level; a shortfall only posts a notice.
        if (kTechLevelNextItem.nStar > SYSInfoSystem.Instance().GetTechPower())
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.TechPowerNotEnough);
            return;
        }
        
        // The panel is not redrawn here; Update redraws it once the tech dirty flag changes.
        TechSystem.TechUpgrade(m_eMilitype, iTechIndex);

    }

    void OnSoldierUpgrade(GameObject kGo)
    {
        // Soldier upgrade is handled by the owning UITechNew.
        m_kUIRoot.OnEnterSoldierUpgrade( m_eMilitype);
    }

    void Update()
    {
        // When both flags change in the same frame, refreshUI runs twice.
        if (PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Tech) != m_nDirtyflag)
        {
            refreshUI();
            m_nDirtyflag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Tech);
        }
        if (PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Base_Assets) != m_nAssetDirtyflag)
        {
            refreshUI();
            m_nAssetDirtyflag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Base_Assets);
        }
    }

    /// <summary>
    /// 更新TOTAL INFO
    /// </summary>
    void refreshUI()
    {
        //名称
        m_soldierName.text = TechSystem.GetCurrentSoldierItem(m_eMilitype).strName;
        // kSoldierPath and kBeforeTechPath feed the running totals, and kCurrentTechPath feeds the
        // bracketed current figures.
        List<CSVSoldier.Item> kSoldierPath = TechSystem.GetPlayerSoldierUpgradePath(m_eMilitype);
        List<CSVTechLevel.Item> kBeforeTechPath = TechSystem.GetPlayerBeforeTechPath(m_eMilitype);
        List<CSVTechLevel.Item> kCurrentTechPath = TechSystem.GetPlayerCurrentTechPath(m_eMilitype);

       
        //累加  
        float fTotalWuliBonus = 0.0f;
        float fTotalZhiliBonus = 0.0f;
        float fTotalBingliBonus = 0.0f;
        float fCurrentwuli = 0.0f;
        float fCurrentzhili = 0.0f;
        float fCurrentbingli = 0.0f;
        float fSpAtkRadiusBonus = 0.0f;
        float fSpAtkBonus = 0.0f;
        float fCurrSpAtkRadiusBonus = 0.0f;
        float fCurrSpAtkBonus = 0.0f;
        
        foreach (CSVSoldier.Item kItem in kSoldierPath)
        {
            fTotalWuliBonus += kItem.fWuliBonus;
            fTotalZhiliBonus += kItem.fZhiliBonus;
            fTotalBingliBonus += kItem.fBingliBonus;
            // Special-attack and radius bonuses count only when the item's type equals this
            // soldier type's MiliSpAtkType entry, and the radius check compares against that same
            // entry.
            if (kItem.nSpAtkType == TechSystem.MiliSpAtkType[(int)m_eMilitype])
            {
                fSpAtkBonus += kItem.fSpAtkBonus;
            }
            if (kItem.nSpAtkRadiusType == TechSystem.MiliSpAtkType[(int)m_eMilitype])
            {
                fSpAtkRadiusBonus += kItem.fSpAtkRadiusBonus;
            }
        }
        foreach (CSVTechLevel.Item kItem in kBeforeTechPath)
        {
            fTotalWuliBonus += kItem.fWuliBonus;
            fTotalZhiliBonus += kItem.fZhiliBonus;
            fTotalBingliBonus += kItem.fBingliBonus;
            if( kItem.nSpAtkType == TechSystem.MiliSpAtkType[(int)m_eMilitype] )
            {
                fSpAtkBonus += kItem.fSpAtkBonus;
            }
            if (kItem.nSpAtkRadiusType == TechSystem.MiliSpAtkType[(int)m_eMilitype])
            {
                fSpAtkRadiusBonus += kItem.fSpAtkRadiusBonus;
            }
        }

        foreach (CSVTechLevel.Item kItem in kCurrentTechPath)
        {
            fCurrentwuli += kItem.fWuliBonus;
            fCurrentzhili += kItem.fZhiliBonus;
            fCurrentbingli += kItem.fBingliBonus;
            if (kItem.nSpAtkType == TechSystem.MiliSpAtkType[(int)m_eMilitype])
            {
                fCurrSpAtkBonus += kItem.fSpAtkBonus;
            }
            if (kItem.nSpAtkRadiusType == TechSystem.MiliSpAtkType[(int)m_eMilitype])
            {
                fCurrSpAtkRadiusBonus += kItem.fSpAtkRadiusBonus;
            }
        }

        // Fractions become percentages rounded up, and fontColor is NGUI colour markup, so the
        // bracketed figure after it takes that colour. Totals of 0.125 and 0.25 give the label, ':
        // 13% +', the tag, then '(25%)'.
        m_totalWuliBonus.text = ConstString.Force + ": " + Mathf.CeilToInt(fTotalWuliBonus * 100.0f) + "% +" + fontColor +  "(" + Mathf.CeilToInt(fCurrentwuli * 100.0f) + "%)";
        m_totalZhiliBonus.text = ConstString.Intelligence + ": " + Mathf.CeilToInt(fTotalZhiliBonus * 100.0f) + "% +" + fontColor + "(" + Mathf.CeilToInt(fCurrentzhili * 100.0f) + "%)";
        m_totalBingliBonus.text = ConstString.Strength + ": " + Mathf.CeilToInt(fTotalBingliBonus * 100.0f) + "% +" + fontColor + "(" + Mathf.CeilToInt(fCurrentbingli * 100.0f) + "%)";
        m_kTotalSpAtkBonus.text = Mathf.CeilToInt(fSpAtkBonus * 100.0f) + "% +" + fontColor + "(" + Mathf.CeilToInt(fCurrSpAtkBonus * 100.0f) + "%)";
        m_kTotalSpAtkRadiusBonus.text = Mathf.CeilToInt(fSpAtkRadiusBonus * 100.0f) + "% +" + fontColor + "(" + Mathf.CeilToInt(fCurrSpAtkRadiusBonus * 100.0f) + "%)";

        //小兵师团等级
        int nSoldierTechLevel = PlayerData.Instance().GetDataObject<sanguoprotocol.SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[(int)m_eMilitype].level;
        //每个技能的等级和加成
        for (int i = 0; i < SoldierTechDef.TECH_COUNT; ++i)
        {
            // Name and icon come from the tech item for the soldier's current level, so they
            // change when that level does.
            m_arrTechName[i].text = COLOR.ms_colorBlue + TechSystem.GetTechItem(m_eMilitype, nSoldierTechLevel, i).strTechName;

            //设置技能的图标，不到底受兵种控制
            RenderUtility.LoadUITexture(m_arrTechImage[i], "UI/Tech/" + TechSystem.GetTechItem(m_eMilitype, nSoldierTechLevel, i).strTechImg);


            // The upgrade button is visible and clickable only if a next level exists and tech
            // power covers its nStar cost, which mirrors the checks in OnTechUpgrade.
            if( TechSystem.GetNextTechLevelItem( m_eMilitype, i) != null
                 && SYSInfoSystem.Instance().GetTechPower() >= TechSystem.GetNextTechLevelItem( m_eMilitype, i).nStar )
            {
                m_arrTechBtn[i].SetActive(true);
                m_kTechUpgBtn[i].collider.enabled = true;
            }
            else
            {
                m_arrTechBtn[i].SetActive(false);
                m_kTechUpgBtn[i].collider.enabled = false;
            }

            for (int j = 0; j < SoldierTechDef.MAX_TECH_LEVEL; ++j)
            {
                // Pip j is lit when the tech level is at least j + 1. Level 2 lights pips 0 and 1
                // with TechLvlSpr[1] and [2] and leaves the rest on TechLvlSpr[0].
                if (j + 1 <= PlayerData.Instance().GetDataObject<sanguoprotocol.SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[(int)m_eMilitype].itemsLevel[i])
                {
                    m_arrTechLvl[i, j].spriteName = TechLvlSpr[j + 1];
                }
                else
                {
                    m_arrTechLvl[i, j].spriteName = TechLvlSpr[0];
                }
            }
            
        } 
        //计算后面的加成
        for (int i = 0; i < SoldierTechDef.TECH_COUNT; ++i)
        {
            float fWuliBonus = 0.0f;
            float fZhiliBonus = 0.0f;
            float fBingliBonus = 0.0f;
            float kfresbonus = 0.0f;
            
            CSVTechLevel.Item kNextItem = TechSystem.GetNextTechLevelItem(m_eMilitype, i);
            if (kNextItem != null)
            {
                // The preview adds the next level's figures to the sums over this tech's current
                // path from GetPlayerCurrentTechPath(type, i), so it shows a cumulative value. Res
                // bonuses count only when nResMiliType matches this type's ResTarget.
                if (kNextItem.nResMiliType == (int)TechSystem.ResTarget[(int)m_eMilitype])
                {
                    kfresbonus += kNextItem.fResBonus;
                }
                fWuliBonus = kNextItem.fWuliBonus;
                fZhiliBonus = kNextItem.fZhiliBonus;
                fBingliBonus = kNextItem.fBingliBonus;
                //还要升级消耗的星
                List<CSVTechLevel.Item> kBeforeTechLevelPath = TechSystem.GetPlayerCurrentTechPath(m_eMilitype, i);
                
                foreach (CSVTechLevel.Item kItem in kBeforeTechLevelPath)
                {
                    if (kItem.nResMiliType == (int)TechSystem.ResTarget[(int)m_eMilitype])
                    {
                        kfresbonus += kItem.fResBonus;
                    }
                    fWuliBonus += kItem.fWuliBonus;
                    fZhiliBonus += kItem.fZhiliBonus;
                    fBingliBonus += kItem.fBingliBonus;
                }
                //显示升级需要多少技能点，和袖子需要的技能点。是在另一个数栏显示
                m_kTechPowerSpr[i].gameObject.SetActive( true );
                m_kTechPowerNeed[i].text = "";
            }
            else
            {
                // With no next level, the first bonus line reads as complete, and the remaining
                // lines, the res bonus and the star cost are cleared below.
                m_arrTechBonus[i * 3 + 0].text = ConstString.UpgradeIsComplete;
            }

            if (kNextItem != null)
            {
                // Non-zero stats fill the three slots in order without gaps. Force 0, intelligence
                // 0.25 and strength 0.125 put intelligence '+25%' in slot 0 and strength '+13%' in
                // slot 1, and clear slot 2.
                int nIndex = 0;
                if (fWuliBonus != 0.0f)
                {
                    m_arrTechBonus[i * 3 + nIndex].text = ConstString.ForceWithColon + " +" + Mathf.CeilToInt(fWuliBonus * 100.0f) + "%";
                    ++nIndex;
                }
                if (fZhiliBonus != 0.0f)
                {
                    m_arrTechBonus[i * 3 + nIndex].text = ConstString.IntelligenceWithColon + " +" + Mathf.CeilToInt(fZhiliBonus * 100.0f) + "%";
                    ++nIndex;
                }
                if (fBingliBonus != 0.0f)
                {
                    m_arrTechBonus[i * 3 + nIndex].text = ConstString.StrengthWithColon + " +" + Mathf.CeilToInt(fBingliBonus * 100.0f) + "%";
                    ++nIndex;
                }
                for (int j = nIndex; j < 3; ++j)
                {
                    m_arrTechBonus[i * 3 + j].text = "";
                }

                if (kfresbonus != 0.0f)
                {
                    // The format arguments are the target type's name from ms_StrMiliName, the
                    // KillAndWound text and the rounded-up percentage.
                    m_kResBonus[i].text = string.Format(ConstString.UpgDescTextFormat1, UTF8String.ms_StrMiliName[(int)TechSystem.ResTarget[(int)m_eMilitype]], ConstString.KillAndWound, Mathf.CeilToInt(kfresbonus * 100.0f));
                }
                else
                {
                    m_kResBonus[i].text = "";
                }

                m_kTechPowerSpr[i].gameObject.SetActive(true);
                m_kTechPowerNeed[i].text = kNextItem.nStar.ToString();
            }
            else
            {
                m_arrTechBonus[i * 3 + 1].text = "";
                m_arrTechBonus[i * 3 + 2].text = "";
                m_kResBonus[i].text = "";
                m_kTechPowerSpr[i].gameObject.SetActive(false);
                m_kTechPowerNeed[i].text = "";
            }
            
        }
    
        RenderUtility.LoadUITexture(m_soldierTex, "UI/Tech/" + TechSystem.GetCurrentSoldierItem(m_eMilitype).strImgName);
        m_soldierTex.MarkAsChanged();
        // MakePixelPerfect resizes the widget to the loaded texture's native size, so it must
        // follow the load.
        m_soldierTex.MakePixelPerfect();


        //所有技能满级且师团等级未满时才能升级兵种
        bool bCanUpgradeSoldier = true;
        for (int i = 0; i < SoldierTechDef.TECH_COUNT; ++i)
        {
            // The button needs every tech at level 4 or more and a soldier level below 5; for
            // example, tech levels 4, 4, 4, 3 keep it hidden.
            if (PlayerData.Instance().GetDataObject<sanguoprotocol.SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[(int)m_eMilitype].itemsLevel[i] < 4)
            {
                bCanUpgradeSoldier = false;
                break;
            }
        }
        if (PlayerData.Instance().GetDataObject<sanguoprotocol.SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[(int)m_eMilitype].level >= 5)
        {
            bCanUpgradeSoldier = false;
        }
        m_soldierUpgBtn.SetActive(bCanUpgradeSoldier);
        

    }    
}
