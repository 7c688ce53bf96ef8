/*
 * Draws one soldier type's technology summary: its name and level, an upgrade button, three stat
 * bonus labels with bars of cloned cells, a five-segment counter bar, a five-segment
 * special-attack bar and a completion percentage. SetMilitype must run before the first refresh,
 * because every static table and player record here is indexed by the type's int value. Update
 * polls the tech dirty flag in PlayerData each frame and rebuilds everything through refreshUI
 * only when that flag changes. All totals come from summing bonus fields over the player's upgrade
 * paths and the full upgrade paths returned by TechSystem. Button clicks pass the type on to
 * m_kRoot or open the help UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/**
 * 科技中兵种概览界面的元素
 **/
public class UITechOverviewItem : MonoBehaviour
{
    /// <summary>
    /// Panel that receives the upgrade and detail requests for this item's type.
    /// </summary>
    public UITechNew m_kRoot;
    public GameObject m_kSoldierUpgradeBtn;
    public GameObject m_kBtnHelp;
    public UITexture m_kTopSprite;
    public UILabel m_kName;
    public GameObject m_kWuliBonusProgressRoot;
    public GameObject m_kZhiliBonusProgressRoot;
    public GameObject m_kBingliBonusProgressRoot;
    public UILabel m_kWuliBonus;
    public UILabel m_kZhiliBonus;
    public UILabel m_kBingliBonus;
    public GameObject m_kWuliProgressCell;
    public GameObject m_kZhiliProgressCell;
    public GameObject m_kBingliProgressCell;
    /// <summary>
    /// Five segments, filled from the left with bar1 and with bar2 for the rest.
    /// </summary>
    public UISprite[] m_kSpAtkSpr = new UISprite[5];
    public UILabel m_kSpAtkDesc;
    private EMiliType m_eMilitype;
    /// <summary>
    /// Type this one counters, looked up in ResTarget by SetMilitype.
    /// </summary>
    private EMiliType m_eRestraintTarget;
    public UILabel m_kResDesc;
    public UISprite[] m_kRestraintSpr = new UISprite[5];
    public GameObject m_kEnterBtn;
    public UILabel m_kFinishDesc;
    /// <summary>
    /// Last tech dirty flag seen. It starts at 0, so the first refresh waits until PlayerData
    /// reports a different value.
    /// </summary>
    private int m_nDirtyflag;

    /// <summary>
    /// Indexed by the type's int value, and holds only three entries.
    /// </summary>
    private static string[] TopTexName = new string[]{"Icon_qiang_Tex", "Icon_gong_Tex", "Icon_qi_Tex"};
    /// <summary>
    /// Horizontal step between progress cells: cell i sits at x = 2.5 + 7 * i, so cell 20 lands at
    /// 142.5.
    /// </summary>
    private static float ProgressPos = 7f;
    /// <summary>
    /// Cell count drawn when a bonus equals the largest full bonus among the three stats.
    /// </summary>
    private static int FullProgressCellCount = 21;
    /// <summary>
    /// Maps each type, by its int value, to the type it counters.
    /// </summary>
    private static EMiliType[] ResTarget = new EMiliType[]{EMiliType.MT_QiBing, EMiliType.MT_QiangBing, EMiliType.MT_GongBing};
    /// <summary>
    /// Position of the first cell of the Wuli, Zhili and Bingli bars, in that order.
    /// </summary>
    private static Vector3[] ProgressCellInitPos = new Vector3[]{new Vector3(2.5f, -0.9138f, 2f), new Vector3(2.5f, -2.4771f, 2f), new Vector3(2.5f, -4.0317f, 2f)};

	void Start ()
	{
        // Each handler forwards m_eMilitype, so the type must be set before a click.
        UIEventListener.Get(m_kSoldierUpgradeBtn).onClick += new UIEventListener.VoidDelegate(OnSoldierUpg);
        UIEventListener.Get(m_kEnterBtn).onClick += new UIEventListener.VoidDelegate(OnEnterTechDetail);
        UIEventListener.Get(m_kBtnHelp).onClick += new UIEventListener.VoidDelegate(OnHelp);
	}

    public void SetMilitype(EMiliType eMilitype)
    {
        m_eMilitype = eMilitype;
        // The int value must be 0, 1 or 2, the length of ResTarget.
        m_eRestraintTarget = ResTarget[(int)eMilitype];
    }

	void Update ()
	{
        // Polled every frame. A changed flag means the tech data changed, so the whole item is
        // rebuilt once.
        if (m_nDirtyflag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Tech))
        {
            m_nDirtyflag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Tech);
            refreshUI();
        }
	}

    private void refreshUI()
    {
        // The path is "UI/Tech/" plus the type's entry in TopTexName. MakePixelPerfect then sizes
        // the widget to that texture.
        RenderUtility.LoadUITexture(m_kTopSprite, "UI/Tech/" + TopTexName[(int)m_eMilitype], RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
        m_kTopSprite.MakePixelPerfect();
        m_kName.text = UTF8String.ms_StrMiliName[(int)m_eMilitype];
        // The level is read from the player's soldier tech record at the type's index.
        m_kName.text += " Lv." + PlayerData.Instance().GetDataObject<sanguoprotocol.SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[(int)m_eMilitype].level.ToString();

        //处理兵种升级
        bool bReadyToUpdate = true;
        // The button shows only when a next soldier stage exists and each of the TECH_COUNT item
        // levels is at least 4. A single lower level hides it.
        if (TechSystem.GetNextSoldierItem(m_eMilitype) == null)
        {
            bReadyToUpdate = false;
        }
        else
        {
            for (int i = 0; i < SoldierTechDef.TECH_COUNT; ++i)
            {
                if (PlayerData.Instance().GetDataObject<sanguoprotocol.SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[(int)m_eMilitype].itemsLevel[i] < 4)
                {
                    bReadyToUpdate = false;
                    break;
                }
            }
        }
        m_kSoldierUpgradeBtn.SetActive(bReadyToUpdate);
        //添加属性加成的进度条
        ClearBonusCell();

        //取得当前所有投入路径
        List<CSVSoldier.Item> soldierUpgradePath = TechSystem.GetPlayerSoldierUpgradePath(m_eMilitype);
        // The player paths hold what has been invested. The full paths hold every stage, so they
        // act as the maximum for each ratio below.
        List<CSVSoldier.Item> fullSoldierUpgradePath = TechSystem.GetFullSoldierUpgradePath(m_eMilitype);
        List<CSVTechLevel.Item> techUpgradePath = TechSystem.GetPlayerTechUpgradePath(m_eMilitype);
        List<CSVTechLevel.Item> fullTechUpgradePath = TechSystem.GetFullTechUpgradePath(m_eMilitype);
        // Each total adds the soldier-stage and tech-level bonuses together.
        float fPlayerWuliBonus = 0f;
        float fPlayerZhiliBonus = 0f;
        float fPlayerBingliBonus = 0f;
        float fFullWuliBonus = 0f;
        float fFullZhiliBonus = 0f;
        float fFullBingliBonus = 0f;

        foreach (CSVSoldier.Item item in soldierUpgradePath)
        {
            fPlayerWuliBonus += item.fWuliBonus;
            fPlayerZhiliBonus += item.fZhiliBonus;
            fPlayerBingliBonus += item.fBingliBonus;
        }
        foreach (CSVTechLevel.Item item in techUpgradePath)
        {
            fPlayerWuliBonus += item.fWuliBonus;
            fPlayerZhiliBonus += item.fZhiliBonus;
            fPlayerBingliBonus += item.fBingliBonus;
        }
        foreach (CSVSoldier.Item item in fullSoldierUpgradePath)
        {
            fFullWuliBonus += item.fWuliBonus;
            fFullZhiliBonus += item.fZhiliBonus;
            fFullBingliBonus += item.fBingliBonus;
        }
        foreach (CSVTechLevel.Item item in fullTechUpgradePath)
        {
            fFullWuliBonus += item.fWuliBonus;
            fFullZhiliBonus += item.fZhiliBonus;
            fFullBingliBonus += item.fBingliBonus;
        }
        
        //添加文字
        m_kWuliBonus.text = "[ffffff]" + ConstString.Force + "[-]" + string.Format(ConstString.BonusTextFormat,Mathf.CeilToInt(fPlayerWuliBonus * 100f));
        // Each label shows the player's total as a percent rounded up: 0.123 becomes 12.3 and then
        // 13.
        m_kZhiliBonus.text = "[ffffff]" + ConstString.Intelligence + "[-]" + string.Format(ConstString.BonusTextFormat,Mathf.CeilToInt(fPlayerZhiliBonus * 100f));
        m_kBingliBonus.text = "[ffffff]" + ConstString.Bingli + "[-]" + string.Format(ConstString.BonusTextFormat,Mathf.CeilToInt(fPlayerBingliBonus * 100f));
        //添加进度条
        float largestBonus = 0f;
        // The largest full total of the three stats scales all bars. Only that stat can reach 21
        // cells, and the others stay proportionally shorter.
        if (fFullWuliBonus > largestBonus)
            largestBonus = fFullWuliBonus;
        if (fFullZhiliBonus > largestBonus)
            largestBonus = fFullZhiliBonus;
        if (fFullBingliBonus > largestBonus)
            largestBonus = fFullBingliBonus;

        // The cast truncates: a player total of 0.3 against a largest full total of 0.6 gives 21 *
        // 0.3 / 0.6 = 10.5, so 10 cells.
        int nPlayerWuliCell = (int)(FullProgressCellCount * fPlayerWuliBonus / largestBonus);
        int nPlayerZhiliCell = (int)(FullProgressCellCount * fPlayerZhiliBonus / largestBonus);
        int nPlayerBingliCell = (int)(FullProgressCellCount * fPlayerBingliBonus / largestBonus);

        for (int i = 0; i < nPlayerWuliCell; ++i)
        {
            // Clones the template under the bar root. SetActive(true) makes the clone visible even
            // when the template is inactive, and every cell gets the fixed 9 by 21 scale.
            GameObject obj = NGUITools.AddChild(m_kWuliBonusProgressRoot, m_kWuliProgressCell);
            obj.SetActive(true);
            obj.name = "Item";

            obj.transform.localPosition = new Vector3(ProgressCellInitPos[0].x + i * ProgressPos, ProgressCellInitPos[0].y, ProgressCellInitPos[0].z);
            obj.transform.localScale = new Vector3(9f, 21f, 1f);
        }
        for (int i = 0; i < nPlayerZhiliCell; ++i)
        {
            GameObject obj = NGUITools.AddChild(m_kZhiliBonusProgressRoot, m_kZhiliProgressCell);
            obj.SetActive(true);
            obj.name = "Item";
            obj.transform.localPosition = new Vector3(ProgressCellInitPos[1].x + i * ProgressPos, ProgressCellInitPos[1].y, ProgressCellInitPos[1].z);
            obj.transform.localScale = new Vector3(9f, 21f, 1f);
        }
        for (int i = 0; i < nPlayerBingliCell; ++i)
        {
            GameObject obj = NGUITools.AddChild(m_kBingliBonusProgressRoot, m_kBingliProgressCell);
            obj.SetActive(true);
            obj.name = "Item";
            obj.transform.localPosition = new Vector3(ProgressCellInitPos[2].x + i * ProgressPos, ProgressCellInitPos[2].y, ProgressCellInitPos[2].z);
            obj.transform.localScale = new Vector3(9f, 21f, 1f);
        }

        //显示克制
        float fPlayerResBonus = 0f;
        // Only tech levels, not soldier stages, whose nResMiliType matches the countered type add
        // to the counter bonus.
        foreach (CSVTechLevel.Item item in techUpgradePath)
        {
            if (item.nResMiliType == (int)m_eRestraintTarget)
                fPlayerResBonus += item.fResBonus;
        }
        // This percent uses Convert.ToInt32, which rounds to nearest with ties to even, unlike the
        // rounding up used for the stat labels.
        m_kResDesc.text = "[FFFFFF]" + string.Format(ConstString.ResDecTextFormat,UTF8String.ms_StrMiliName[(int)m_eRestraintTarget]) + "[-]" + string.Format(ConstString.BonusTextFormat,Convert.ToInt32(fPlayerResBonus * 100f));

        float fFullResBonus = 0f;
        foreach (CSVTechLevel.Item item in fullTechUpgradePath)
        {
            if (item.nResMiliType == (int)m_eRestraintTarget)
                fFullResBonus += item.fResBonus;
        }
        // Filled segments are the ratio to the full counter bonus times 5, rounded. A ratio of
        // 0.35 gives 1.75, so 2 segments get bar1 and 3 get bar2.
        int resLevel = Convert.ToInt32(fPlayerResBonus / fFullResBonus * 5);
        for (int i = 0; i < resLevel; ++i)
            m_kRestraintSpr[i].spriteName = "bar1";
        for (int i = resLevel; i < 5; ++i)
            m_kRestraintSpr[i].spriteName = "bar2";

        //显示特技
        m_kSpAtkDesc.text = "[ffffff]" + UTF8String.TechFirstDesc[(int)m_eMilitype] +"[-]";
        // Stays 0 for a type that none of the branches below matches, which leaves every segment
        // as bar2.
        int nSpAtkLevel = 0;
        // Each branch sums only the items whose nSpAtkType equals TechSystem.MiliSpAtkType for
        // this type, over both soldier and tech entries of the player and full paths.
        if (m_eMilitype == EMiliType.MT_QiangBing)//步兵
        {
            float fPlayerSpAtkLevel = 0f;
            float fFullSpAtkLevel = 0f;
            foreach (CSVSoldier.Item item in soldierUpgradePath)
            {
                if (item.nSpAtkType == TechSystem.MiliSpAtkType[(int)m_eMilitype])
                    fPlayerSpAtkLevel += item.fSpAtkBonus;
            }
            foreach (CSVTechLevel.Item item in techUpgradePath)
            {
                if (item.nSpAtkType == TechSystem.MiliSpAtkType[(int)m_eMilitype])
                    fPlayerSpAtkLevel += item.fSpAtkBonus;
            }
            foreach (CSVSoldier.Item item in fullSoldierUpgradePath)
            {
                if (item.nSpAtkType == TechSystem.MiliSpAtkType[(int)m_eMilitype])
                    fFullSpAtkLevel += item.fSpAtkBonus;
            }
            foreach (CSVTechLevel.Item item in fullTechUpgradePath)
            {
                if (item.nSpAtkType == TechSystem.MiliSpAtkType[(int)m_eMilitype])
                    fFullSpAtkLevel += item.fSpAtkBonus;
            }

            m_kSpAtkDesc.text += string.Format(ConstString.BonusTextFormat,Convert.ToInt32(fPlayerSpAtkLevel * 100f));
            // Uses the same five-segment rounding as the counter bar.
            nSpAtkLevel = Convert.ToInt32(fPlayerSpAtkLevel / fFullSpAtkLevel * 5);
        }
        else if (m_eMilitype == EMiliType.MT_GongBing)//弓兵
        {
            float fPlayerSpAtkLevel = 0f;
            float fFullSpAtkLevel = 0f;
            foreach (CSVSoldier.Item item in soldierUpgradePath)
            {
                if (item.nSpAtkType == TechSystem.MiliSpAtkType[(int)m_eMilitype])
                    fPlayerSpAtkLevel += item.fSpAtkBonus;
            }
            foreach (CSVTechLevel.Item item in techUpgradePath)
            {
                if (item.nSpAtkType == TechSystem.MiliSpAtkType[(int)m_eMilitype])
                    fPlayerSpAtkLevel += item.fSpAtkBonus;
            }
            foreach (CSVSoldier.Item item in fullSoldierUpgradePath)
            {
                if (item.nSpAtkType == TechSystem.MiliSpAtkType[(int)m_eMilitype])
                    fFullSpAtkLevel += item.fSpAtkBonus;
            }
            foreach (CSVTechLevel.Item item in fullTechUpgradePath)
            {
                if (item.nSpAtkType == TechSystem.MiliSpAtkType[(int)m_eMilitype])
                    fFullSpAtkLevel += item.fSpAtkBonus;
            }

            m_kSpAtkDesc.text += string.Format(ConstString.BonusTextFormat,Convert.ToInt32(fPlayerSpAtkLevel * 100f));
            nSpAtkLevel = Convert.ToInt32(fPlayerSpAtkLevel / fFullSpAtkLevel * 5);
        }
        else if (m_eMilitype == EMiliType.MT_QiBing)//骑兵
        {
            float fPlayerSpAtkLevel = 0f;
            float fFullSpAtkLevel = 0f;
            foreach (CSVSoldier.Item item in soldierUpgradePath)
            {
                if (item.nSpAtkType == TechSystem.MiliSpAtkType[(int)m_eMilitype])
                    fPlayerSpAtkLevel += item.fSpAtkBonus;
            }
            foreach (CSVTechLevel.Item item in techUpgradePath)
            {
                if (item.nSpAtkType == TechSystem.MiliSpAtkType[(int)m_eMilitype])
                    fPlayerSpAtkLevel += item.fSpAtkBonus;
            }
            foreach (CSVSoldier.Item item in fullSoldierUpgradePath)
            {
                if (item.nSpAtkType == TechSystem.MiliSpAtkType[(int)m_eMilitype])
                    fFullSpAtkLevel += item.fSpAtkBonus;
            }
            foreach (CSVTechLevel.Item item in fullTechUpgradePath)
            {
                if (item.nSpAtkType == TechSystem.MiliSpAtkType[(int)m_eMilitype])
                    fFullSpAtkLevel += item.fSpAtkBonus;
            }

            m_kSpAtkDesc.text += string.Format(ConstString.BonusTextFormat,Convert.ToInt32(fPlayerSpAtkLevel * 100f));
            nSpAtkLevel = Convert.ToInt32(fPlayerSpAtkLevel / fFullSpAtkLevel * 5);
        }
        // An exception while setting segments is logged together with the type. The segments after
        // the failing one keep their earlier sprite.
        try
        {
            for (int i = 0; i < nSpAtkLevel; ++i)
                m_kSpAtkSpr[i].spriteName = "bar1";
            for (int i = nSpAtkLevel; i < 5; ++i)
                m_kSpAtkSpr[i].spriteName = "bar2";
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            Debug.LogError("mili: " + m_eMilitype);
        }
        //添加下半部分
        float fFinishPercent = (float)techUpgradePath.Count / (float)(fullSoldierUpgradePath.Count * 16);
        // The percent is the tech levels taken divided by the full soldier path's count times 16,
        // rounded up: 20 levels with 3 stages gives 20 / 48 = 0.417, shown as 42.
        m_kFinishDesc.text = "[FFFFFF]" + ConstString.TechPercent + "[-]" + string.Format(ConstString.FinishDescFormat,Mathf.CeilToInt(fFinishPercent * 100f).ToString());
    }

    private void ClearBonusCell()
    {
        // Destroy takes effect only at the end of the frame, so childCount stays the same during
        // the loop. DetachChildren then removes the doomed cells from the root at once, so the
        // bars drawn next start empty.
        for (int i = 0; i < m_kWuliBonusProgressRoot.transform.childCount; ++i)
        {
            Transform child = m_kWuliBonusProgressRoot.transform.GetChild(i);
            GameObject.Destroy(child.gameObject);
        }
        m_kWuliBonusProgressRoot.transform.DetachChildren();
        for (int i = 0; i < m_kZhiliBonusProgressRoot.transform.childCount; ++i)
        {
            Transform child = m_kZhiliBonusProgressRoot.transform.GetChild(i);
            GameObject.Destroy(child.gameObject);
        }
        m_kZhiliBonusProgressRoot.transform.DetachChildren();
        for (int i = 0; i < m_kBingliBonusProgressRoot.transform.childCount; ++i)
        {
            Transform child = m_kBingliBonusProgressRoot.transform.GetChild(i);
            GameObject.Destroy(child.gameObject);
        }
        m_kBingliBonusProgressRoot.transform.DetachChildren();
    }
    
    /// <summary>
    /// Both buttons hand this item's type to the owning panel.
    /// </summary>
    private void OnSoldierUpg(GameObject kGo)
    {
        m_kRoot.OnEnterSoldierUpgrade(m_eMilitype);
    }

    private void OnEnterTechDetail(GameObject kGo)
    {
        m_kRoot.OnEnterDetail(m_eMilitype);
    }

    private void OnHelp(GameObject go)
    {
        // The third ShowUI argument is 6, 7 or 8 depending on the type. Any other type opens
        // nothing.
        if (m_eMilitype == EMiliType.MT_QiangBing)
            Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, 6, -1);
        else if (m_eMilitype == EMiliType.MT_GongBing)
            Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, 7, -1);
        else if (m_eMilitype == EMiliType.MT_QiBing)
            Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, 8, -1);
    }
	
}
