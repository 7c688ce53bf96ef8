/*
 * Fills and lays out a general's detail tab from a Card, plus either a guid resolved through
 * SYSCardSystem or a SingleCard snapshot, and falls back to CSV tables when neither is given.
 * SetCardData stores these inputs in fields, snaps every section back to the attribute panel's
 * height, runs one update method per section, then calls UpdatePosition to stack the visible
 * sections downward by their label sizes and active state. Each update method reads only the
 * stored fields, so SetCardData must run first. The click handlers wired in Start reuse the same
 * fields to show tips, play the skill voice and switch the attribute view.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
using sanguoprotocol;

/// <summary>
/// 武将详情子页签UI.
/// </summary>
public class UICardDetail : MonoBehaviour
{
    /// <summary>
    /// Reset to x -23 on every SetCardData call.
    /// </summary>
    public GameObject m_kGrid;
    public UILabel m_kAttWuli;
    public UILabel m_kAttZhili;
    public UILabel m_kAttBingli;
    public UILabel m_kLabType;

    public GameObject m_kAttr;  //palne_cardattr 基础属性
    public GameObject m_kBtnShowAttr;  //基础属性重新显示按钮
    public GameObject m_kBtnChangeAttrType;   //属性显示类型按钮
    public GameObject m_kObjNomarlAttr;   //结算终值属性
    public GameObject m_kObjAllAttr;      //加成属性
    /// <summary>
    /// Attribute breakdown rows, indexed 0 to 3 by updateAttr. In view type 1 they hold base, tech,
    /// retinue and stone values. Otherwise they hold weapon, training and JueXing values, with the
    /// fourth row hidden. The list therefore needs at least four entries.
    /// </summary>
    public List<UICardDetailAttItem> m_kListAttr = new List<UICardDetailAttItem>();
    /// <summary>
    /// Used as indexes into SingleCard.iBaseAtt: EA_Base is 0 and EA_JueXing is 6. A snapshot list
    /// with seven or more entries covers every slot that updateAttr reads.
    /// </summary>
    private enum EAttType
    {
        EA_Base,
        EA_Tech,
        EA_Troop,
        EA_Stone,
        EA_Weapon,
        EA_Training,

        EA_JueXing,
    }

    public GameObject m_kCooperation;
    public UILabel m_kLabCooperation;
    public UISprite m_kSprCooperationBg;

    public GameObject m_kWeapon;
    public UILabel m_kLabStaticWeapon;
    public GameObject m_kObjIcon;
    public List<UITexture> m_kWeaponTypeList = new List<UITexture>();
    public UIMagicWeapon m_kUIWeapon;
    public UISprite m_kSprWeaponBg;

    public GameObject m_kSkill;
    public GameObject m_kSkillSoundBtn;
    public GameObject m_kSkillBtn;
    public UILabel m_kLabSkillName;
    public UILabel m_kLabSkillDetail;
    public UISprite m_kSprSkillBg;
    /// <summary>
    /// Set by updateSkill from the card's CSV row and played by OnPlaySkillSound. It keeps its
    /// earlier value when that CSV row is missing.
    /// </summary>
    private string m_strSkillSound;

    public GameObject m_kPassiveSkill;
    public UISprite m_kSprPassiveBg;

    public GameObject m_kAssistSkill;
    public UILabel m_kAssistSkillDesc;
    public UISprite m_kSprAssistBg;

    public GameObject m_kRecommendCard;
    public UISprite m_kSprRecommendBg;

    public GameObject m_kWarriorDesc;
    public UILabel m_kLabelWarriorDesc;
    public UISprite m_kSprWarriorBg;

    /// <summary>
    /// Slot i shows the i-th id in m_lPassive. Start also wires each slot's click to ShowTips,
    /// which asks the slot for its id.
    /// </summary>
    public List<UICardPassiveSkillItem> m_kPassiveSkillItemList = new List<UICardPassiveSkillItem>();
    /// <summary>
    /// Slot i shows the i-th recommended card id gathered by updateRecommendCard.
    /// </summary>
    public List<UICardRecommendItem> kRecoomendCardList = new List<UICardRecommendItem>();

    bool m_bCardShowTip = false;
    /// <summary>
    /// Stays non-null after the first successful SetCardData, because a null card is rejected
    /// before any field is written.
    /// </summary>
    private Card m_kCard;
    /// <summary>
    /// Consulted only when m_nGuid equals INVALID_GUID. In that case a non-null snapshot replaces
    /// the CSV defaults for attributes, skill text, passives and weapon.
    /// </summary>
    private SingleCard m_kSingleCard;
    private List<int> m_lPassive = new List<int>();
    /// <summary>
    /// INVALID_GUID selects the table or snapshot paths in each update method. Any other value
    /// makes them query SYSCardSystem and SYSBuduiSystem by this guid.
    /// </summary>
    private int m_nGuid = SYSCardSystem.INVALID_GUID;
    /// <summary>
    /// Takes the value 1 or 2. OnShowChangeAttrType flips it, and updateAttr picks which bonus rows
    /// to show from it.
    /// </summary>
    int m_nAttrShowType = 1;
    /// <summary>
    /// Optional. When set, UpdatePosition points it at y 0 after every relayout.
    /// </summary>
    public SpringPanel m_kSpring;
    public UIPanel m_kDraggablePanel;

    private void Awake()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The skill button and passive slots get ShowTips added with +=, while the two attribute
    /// buttons get their handler assigned with =. Start runs once per component, so each gets a
    /// single handler.
    /// </summary>
    void Start()
    {
        UIEventListener.Get(m_kSkillBtn).onClick += ShowTips;
        for (int i = 0; i < m_kPassiveSkillItemList.Count; ++i)
        {
            UIEventListener.Get(m_kPassiveSkillItemList[i].gameObject).onClick += ShowTips;
        }
        UIEventListener.Get(m_kBtnShowAttr).onClick = OnShowAttr;
        UIEventListener.Get(m_kBtnChangeAttrType).onClick = OnShowChangeAttrType;
    }

    /// <summary>
    /// Writes the NGUI clip rectangle directly: x and y are the clip centre, z and w its size.
    /// </summary>
    public void SetDraggabelPanel(Vector4 vec4)
    {
        m_kDraggablePanel.clipRange = vec4;
    }

    /// <summary>
    /// Opens the shared tip object and fills it for whichever control was clicked. Nothing happens
    /// if UIManager returns no tip.
    /// </summary>
    private void ShowTips(GameObject kGo)  //显示武将技能的详细信息
    {
        GameObject kTipObj = Singleton<UIManager>.Instance().ShowTip();
        if (kTipObj == null)
        {
            return;
        }
        // Negative z places the tip in front of the detail content.
        kTipObj.transform.localPosition = new Vector3(0.0f, 0.0f, -8.0f);
        UITip kTip = kTipObj.GetComponent<UITip>();
        // The sender is matched by reference: the active-skill button shows the stored card's
        // skill, and otherwise the first passive slot whose GameObject matches supplies its
        // passive skill id. A sender matching neither leaves the tip unfilled.
        if (kGo == m_kSkillBtn)
        {
            kTip.SetSkill(m_kCard);
        }
        else
        {
            for (int i = 0; i < m_kPassiveSkillItemList.Count; ++i)
            {
                if (kGo == m_kPassiveSkillItemList[i].gameObject)
                {
                    kTip.SetPassiveSkill(m_kPassiveSkillItemList[i].GetPassiveSkillId());
                    break;
                }
            }                 
        }
    }

    /// <summary>
    /// Shows the shared tip and reparents it under this panel at unit scale, at z -55 so it sits in
    /// front of the content. The list argument is not read.
    /// </summary>
    private void SetTips(List<string> List)
    {
        GameObject kTipObj = Singleton<UIManager>.Instance().ShowTip();
        if (kTipObj == null)
        {
            return;
        }
        kTipObj.transform.parent = gameObject.transform;
        kTipObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        kTipObj.transform.localPosition = new Vector3(0.0f, 0.0f, -55.0f);
    }

    /// <summary>
    /// Entry point. It stores the inputs, rebuilds every section and shows the panel. A null card
    /// returns at once, leaving earlier fields and layout untouched.
    /// </summary>
    public void SetCardData(Card kcard, int nGuid = 0, SingleCard sCard = null, bool bShowTipFlag = true)
    {
        if (kcard == null)
        {
            return;
        }
        m_bCardShowTip = bShowTipFlag;
        m_kCard = kcard;
        m_kSingleCard = sCard;
        m_nGuid = nGuid;

        // Every section is moved back to the attribute panel's y before UpdatePosition subtracts
        // offsets. Without this reset, repeated calls would keep pushing the sections further
        // down.
        m_kGrid.gameObject.transform.localPosition = new Vector3(-23.0f, 0.0f, 0.0f);
        float fAttrY = 0;
        fAttrY = m_kAttr.transform.localPosition.y;
        m_kCooperation.transform.localPosition = new Vector3(m_kCooperation.transform.localPosition.x, fAttrY, m_kCooperation.transform.localPosition.z);
        m_kWeapon.transform.localPosition = new Vector3(m_kWeapon.transform.localPosition.x, fAttrY, m_kWeapon.transform.localPosition.z);
        m_kSkill.transform.localPosition = new Vector3(m_kSkill.transform.localPosition.x, fAttrY, m_kSkill.transform.localPosition.z);
        m_kPassiveSkill.transform.localPosition = new Vector3(m_kPassiveSkill.transform.localPosition.x, fAttrY, m_kPassiveSkill.transform.localPosition.z);
        m_kAssistSkill.transform.localPosition = new Vector3(m_kAssistSkill.transform.localPosition.x, fAttrY, m_kAssistSkill.transform.localPosition.z);
        m_kRecommendCard.transform.localPosition = new Vector3(m_kRecommendCard.transform.localPosition.x, fAttrY, m_kRecommendCard.transform.localPosition.z);
        m_kWarriorDesc.transform.localPosition = new Vector3(m_kWarriorDesc.transform.localPosition.x, fAttrY, m_kWarriorDesc.transform.localPosition.z);

        // Each update sets its section's text and active state. UpdatePosition reads both, so
        // these updates must all finish before it runs.
        updateAttr();

        // 合击
        updateCooperation();

        // 武器
        updateWeapon();

        // 技能
        updateSkill();

        // 天赋
        updatePassiveSkill();

        // 人脉
        updateAssistSkill();

        // 推荐
        updateRecommendCard();

        // 简介
        updateDesc();

        UpdatePosition();

        // Activated last, so the panel appears only once its content and layout are complete.
        gameObject.SetActive(true);
    }


    /// <summary>
    /// Writes the three stat labels as "base + bonus", the style label and the breakdown rows. With
    /// no guid, values come from CSV base stats or from the SingleCard snapshot. With a guid, they
    /// come from SYSCardSystem.GetCardAbility, which supplies a total and a per-source bonus
    /// dictionary.
    /// </summary>
    private void updateAttr()
    {
        if (m_nGuid == SYSCardSystem.INVALID_GUID)
        {
            // Style lookup uses Card.Style(). If the style row is missing, a notice is shown and
            // the method returns before any stat is written, so the old numbers stay on screen.
            CSVCardStyleBonus.Item citem = CSVCardStyleBonus.Instance().GetItem((int)m_kCard.Style());
            if (citem == null)
            {
                SYSInfoSystem.Instance().AddUIMessageNotice("Error Style");
                return;
            }

            m_kLabType.text = ConstString.BuduiUI_WarriorType + "[FFCC33]" + citem.strStyleName;

            int baseWuli = 0;
            int baseZhili = 0;
            int baseBingli = 0;

            // The CSV row is required in both sub-branches. Its force, intelligence and troop
            // values are the base stats shown when there is no snapshot.
            CSVCard.Item csitem = CSVCard.Instance().GetItem(m_kCard.GetCsvId());
            if (csitem == null)
            {
                return;
            }

            CSVCardStyleBonus.Item styleitem = CSVCardStyleBonus.Instance().GetItem((int)csitem.nStyle);
            if (styleitem == null)
            {
                return;
            }

            baseWuli = csitem.fForce;
            baseZhili = csitem.fIntelligence;
            baseBingli = csitem.fTroops;

            // Without a snapshot, only base stats are known, so just row 0 is filled and rows 1 to
            // 3 are hidden in either view type.
            if (m_kSingleCard == null)
            {
                m_kAttWuli.text = ConstString.BuduiUI_WuliColon + " " + baseWuli.ToString();
                m_kAttZhili.text = ConstString.BuduiUI_ZhiliColon + " " + baseZhili.ToString();
                m_kAttBingli.text = ConstString.BuduiUI_BingliColon + " " + baseBingli.ToString();
                if (m_nAttrShowType == 1)
                {
                    m_kListAttr[0].SetData(ConstString.UI_BuiDui_Title_BaseAtt, baseWuli, baseZhili, baseBingli);
                    m_kListAttr[1].gameObject.SetActive(false);
                    m_kListAttr[2].gameObject.SetActive(false);
                    m_kListAttr[3].gameObject.SetActive(false);
                }
                else
                {
                    m_kListAttr[0].SetData(ConstString.UI_BuiDui_Title_BaseAtt, baseWuli, baseZhili, baseBingli);
                    m_kListAttr[1].gameObject.SetActive(false);
                    m_kListAttr[2].gameObject.SetActive(false);
                    m_kListAttr[3].gameObject.SetActive(false);
                }
            }
            // 布阵界面 其他玩家的卡
            else
            {
                // The snapshot must hold at least seven entries (indexes 0 to 6). Otherwise the
                // labels and rows keep their previous content.
                if (m_kSingleCard.iBaseAtt != null && m_kSingleCard.iBaseAtt.Count > (int)EAttType.EA_JueXing)
                {
                    // Each label shows the EA_Base value followed by the sum of the six other
                    // sources inside an NGUI colour tag, which "[-]" closes. For example, base 80
                    // with tech 5 and stone 3 reads "80 + 8".
                    m_kAttWuli.text = ConstString.BuduiUI_WuliColon + " " + m_kSingleCard.iBaseAtt[(int)EAttType.EA_Base].iWuli.ToString();
                    int nSumWuli =
                        m_kSingleCard.iBaseAtt[(int)EAttType.EA_Tech].iWuli +
                        m_kSingleCard.iBaseAtt[(int)EAttType.EA_Troop].iWuli +
                        m_kSingleCard.iBaseAtt[(int)EAttType.EA_Stone].iWuli +
                        m_kSingleCard.iBaseAtt[(int)EAttType.EA_Weapon].iWuli +
                        m_kSingleCard.iBaseAtt[(int)EAttType.EA_Training].iWuli +
                        m_kSingleCard.iBaseAtt[(int)EAttType.EA_JueXing].iWuli;
                    m_kAttWuli.text +=  " [73ff72] + " + nSumWuli + "[-]";
                    m_kAttZhili.text = ConstString.BuduiUI_ZhiliColon + " " + m_kSingleCard.iBaseAtt[(int)EAttType.EA_Base].iZhili.ToString();
                    int nSumZhili =
                        m_kSingleCard.iBaseAtt[(int)EAttType.EA_Tech].iZhili +
                        m_kSingleCard.iBaseAtt[(int)EAttType.EA_Troop].iZhili +
                        m_kSingleCard.iBaseAtt[(int)EAttType.EA_Stone].iZhili +
                        m_kSingleCard.iBaseAtt[(int)EAttType.EA_Weapon].iZhili +
                        m_kSingleCard.iBaseAtt[(int)EAttType.EA_Training].iZhili +
                        m_kSingleCard.iBaseAtt[(int)EAttType.EA_JueXing].iZhili;
                    m_kAttZhili.text += " [73ff72] + " + nSumZhili + "[-]";
                    m_kAttBingli.text = ConstString.BuduiUI_BingliColon + " " + m_kSingleCard.iBaseAtt[(int)EAttType.EA_Base].iBingli.ToString();
                    int nSumBingli =
                        m_kSingleCard.iBaseAtt[(int)EAttType.EA_Tech].iBingli +
                        m_kSingleCard.iBaseAtt[(int)EAttType.EA_Troop].iBingli +
                        m_kSingleCard.iBaseAtt[(int)EAttType.EA_Stone].iBingli +
                        m_kSingleCard.iBaseAtt[(int)EAttType.EA_Weapon].iBingli +
                        m_kSingleCard.iBaseAtt[(int)EAttType.EA_Training].iBingli +
                        m_kSingleCard.iBaseAtt[(int)EAttType.EA_JueXing].iBingli;
                    m_kAttBingli.text += " [73ff72] + " + nSumBingli + "[-]";

                    // View type 1 shows base, tech, troop and stone. The other view shows weapon,
                    // training and JueXing, with row 3 hidden.
                    if (m_nAttrShowType == 1)
                    {
                        m_kListAttr[0].SetData(ConstString.UI_BuiDui_Title_BaseAtt, m_kSingleCard.iBaseAtt[(int)EAttType.EA_Base].iWuli, m_kSingleCard.iBaseAtt[(int)EAttType.EA_Base].iZhili, m_kSingleCard.iBaseAtt[(int)EAttType.EA_Base].iBingli);
                        m_kListAttr[1].SetData(ConstString.Tech, m_kSingleCard.iBaseAtt[(int)EAttType.EA_Tech].iWuli, m_kSingleCard.iBaseAtt[(int)EAttType.EA_Tech].iZhili, m_kSingleCard.iBaseAtt[(int)EAttType.EA_Tech].iBingli);
                        m_kListAttr[2].SetData(ConstString.Retinue, m_kSingleCard.iBaseAtt[(int)EAttType.EA_Troop].iWuli, m_kSingleCard.iBaseAtt[(int)EAttType.EA_Troop].iZhili, m_kSingleCard.iBaseAtt[(int)EAttType.EA_Troop].iBingli);
                        m_kListAttr[3].SetData(ConstString.UI_CardOpreation_Title04, m_kSingleCard.iBaseAtt[(int)EAttType.EA_Stone].iWuli, m_kSingleCard.iBaseAtt[(int)EAttType.EA_Stone].iZhili, m_kSingleCard.iBaseAtt[(int)EAttType.EA_Stone].iBingli);
                    }
                    else
                    {
                        m_kListAttr[0].SetData(ConstString.RT_Weapon, m_kSingleCard.iBaseAtt[(int)EAttType.EA_Weapon].iWuli, m_kSingleCard.iBaseAtt[(int)EAttType.EA_Weapon].iZhili, m_kSingleCard.iBaseAtt[(int)EAttType.EA_Weapon].iBingli);
                        m_kListAttr[1].SetData(ConstString.UI_CardOpreation_Title05, m_kSingleCard.iBaseAtt[(int)EAttType.EA_Training].iWuli, m_kSingleCard.iBaseAtt[(int)EAttType.EA_Training].iZhili, m_kSingleCard.iBaseAtt[(int)EAttType.EA_Training].iBingli);
                        m_kListAttr[2].SetData(ConstString.UI_CardOpreation_Title07, m_kSingleCard.iBaseAtt[(int)EAttType.EA_JueXing].iWuli, m_kSingleCard.iBaseAtt[(int)EAttType.EA_JueXing].iZhili, m_kSingleCard.iBaseAtt[(int)EAttType.EA_JueXing].iBingli);
                        m_kListAttr[3].gameObject.SetActive(false);
                    }
                    
                }
            }
        }
        else
        {
            // A single dictionary is passed by ref to all three GetCardAbility calls. Each set of
            // lookups is read right after its own call.
            Dictionary<ECardBonusType, int> kbonuses = new Dictionary<ECardBonusType, int>();
            int nWuliAdd = 0;
            int nWuliAddTech = 0;
            int nWuliAddRetinue = 0;
            int nWuliAddCoop = 0;
            int nWuliAddStone = 0;
            int nWuliAddWeapon = 0;
            int nWuliAddTraining = 0;
            int nWuliAddJuexing = 0;
            int nTotalWuli = 0;

            // The out value is the full stat including all bonuses. The dictionary gives the
            // amount added by each ECardBonusType.
            SYSCardSystem.Instance().GetCardAbility(m_nGuid, null, ECardAbility.CA_Wuli, out nWuliAdd, null, ref kbonuses, 0);
            // A bonus type absent from the dictionary counts as 0.
            nWuliAddTech = (kbonuses.ContainsKey(ECardBonusType.CBT_Tech) == false) ? 0 : (int)kbonuses[ECardBonusType.CBT_Tech];
            nWuliAddRetinue = (kbonuses.ContainsKey(ECardBonusType.CBT_Retinue) == false) ? 0 : (int)kbonuses[ECardBonusType.CBT_Retinue];
            nWuliAddCoop = (kbonuses.ContainsKey(ECardBonusType.CBT_Coop) == false) ? 0 : (int)kbonuses[ECardBonusType.CBT_Coop];
            nWuliAddStone = (kbonuses.ContainsKey(ECardBonusType.CBT_Stone) == false) ? 0 : (int)kbonuses[ECardBonusType.CBT_Stone];
            nWuliAddWeapon = (kbonuses.ContainsKey(ECardBonusType.CBT_MagicWeapon) == false) ? 0 : (int)kbonuses[ECardBonusType.CBT_MagicWeapon];
            nWuliAddTraining = (kbonuses.ContainsKey(ECardBonusType.CBT_Training) == false) ? 0 : (int)kbonuses[ECardBonusType.CBT_Training];
            nWuliAddJuexing = (kbonuses.ContainsKey(ECardBonusType.CBT_Juexing) == false) ? 0 : (int)kbonuses[ECardBonusType.CBT_Juexing];
            // The base is the total minus the seven listed bonus types. For example, a total of
            // 120 with tech 10 and stone 5 gives base 105, and the label reads "105 + 15".
            nTotalWuli = nWuliAdd - (nWuliAddTech + nWuliAddRetinue + nWuliAddCoop + nWuliAddStone + nWuliAddWeapon + nWuliAddTraining + nWuliAddJuexing);
            int nHeadWuli = nWuliAddTech + nWuliAddRetinue + nWuliAddCoop + nWuliAddStone + nWuliAddWeapon + nWuliAddTraining + nWuliAddJuexing;
            m_kAttWuli.text = ConstString.BuduiUI_WuliColon + " " + nTotalWuli + " [73ff72] + " + nHeadWuli + "[-]";

            int nZhili = 0;
            int nZhiliTech = 0;
            int nZhiliRetinue = 0;
            int nZhiliCoop = 0;
            int nZhiliStone = 0;
            int nZhiliWeapon = 0;
            int nZhiliTraining = 0;
            int nZhiliJuexing = 0;
            int nTotalZhili = 0;
            SYSCardSystem.Instance().GetCardAbility(m_nGuid, null, ECardAbility.CA_Zhili, out nZhili, null, ref kbonuses, 0);
            nZhiliTech = (kbonuses.ContainsKey(ECardBonusType.CBT_Tech) == false) ? 0 : (int)kbonuses[ECardBonusType.CBT_Tech];
            nZhiliRetinue = (kbonuses.ContainsKey(ECardBonusType.CBT_Retinue) == false) ? 0 : (int)kbonuses[ECardBonusType.CBT_Retinue];
            nZhiliCoop = (kbonuses.ContainsKey(ECardBonusType.CBT_Coop) == false) ? 0 : (int)kbonuses[ECardBonusType.CBT_Coop];
            nZhiliStone = (kbonuses.ContainsKey(ECardBonusType.CBT_Stone) == false) ? 0 : (int)kbonuses[ECardBonusType.CBT_Stone];
            nZhiliWeapon = (kbonuses.ContainsKey(ECardBonusType.CBT_MagicWeapon) == false) ? 0 : (int)kbonuses[ECardBonusType.CBT_MagicWeapon];
            nZhiliTraining = (kbonuses.ContainsKey(ECardBonusType.CBT_Training) == false) ? 0 : (int)kbonuses[ECardBonusType.CBT_Training];
            nZhiliJuexing = (kbonuses.ContainsKey(ECardBonusType.CBT_Juexing) == false) ? 0 : (int)kbonuses[ECardBonusType.CBT_Juexing];
            nTotalZhili = nZhili - (nZhiliTech + nZhiliRetinue + nZhiliCoop + nZhiliStone + nZhiliWeapon + nZhiliTraining + nZhiliJuexing);
            int nHeadZhili = nZhiliTech + nZhiliRetinue + nZhiliCoop + nZhiliStone + nZhiliWeapon + nZhiliTraining + nZhiliJuexing;
            m_kAttZhili.text = ConstString.BuduiUI_ZhiliColon + " " + nTotalZhili + " [73ff72] + " + nHeadZhili + "[-]";

            int nBingli = 0;
            int nBingliTech = 0;
            int nBingliRetinue = 0;
            int nBingliCoop = 0;
            int nBingliStone = 0;
            int nBingliWeapon = 0;
            int nBingliTraining = 0;
            int nBingliJuexing = 0;
            int nTotalBingli = 0;
            SYSCardSystem.Instance().GetCardAbility(m_nGuid, null, ECardAbility.CA_Bingli, out nBingli, null, ref kbonuses, 0);
            nBingliTech = (kbonuses.ContainsKey(ECardBonusType.CBT_Tech) == false) ? 0 : (int)kbonuses[ECardBonusType.CBT_Tech];
            nBingliRetinue = (kbonuses.ContainsKey(ECardBonusType.CBT_Retinue) == false) ? 0 : (int)kbonuses[ECardBonusType.CBT_Retinue];
            nBingliCoop = (kbonuses.ContainsKey(ECardBonusType.CBT_Coop) == false) ? 0 : (int)kbonuses[ECardBonusType.CBT_Coop];
            nBingliStone = (kbonuses.ContainsKey(ECardBonusType.CBT_Stone) == false) ? 0 : (int)kbonuses[ECardBonusType.CBT_Stone];
            nBingliWeapon = (kbonuses.ContainsKey(ECardBonusType.CBT_MagicWeapon) == false) ? 0 : (int)kbonuses[ECardBonusType.CBT_MagicWeapon];
            nBingliTraining = (kbonuses.ContainsKey(ECardBonusType.CBT_Training) == false) ? 0 : (int)kbonuses[ECardBonusType.CBT_Training];
            nBingliJuexing = (kbonuses.ContainsKey(ECardBonusType.CBT_Juexing) == false) ? 0 : (int)kbonuses[ECardBonusType.CBT_Juexing];
            nTotalBingli = nBingli - (nBingliTech + nBingliRetinue + nBingliCoop + nBingliStone + nBingliWeapon + nBingliTraining + nBingliJuexing);
            int nHeadBingli = nBingliTech + nBingliRetinue + nBingliCoop + nBingliStone + nBingliWeapon + nBingliTraining + nBingliJuexing;
            m_kAttBingli.text = ConstString.BuduiUI_BingliColon + " " + nTotalBingli + " [73ff72] + " + nHeadBingli + "[-]";
            if (m_nAttrShowType == 1)
            {
                m_kListAttr[0].SetData(ConstString.UI_BuiDui_Title_BaseAtt, nTotalWuli, nTotalZhili, nTotalBingli);
                m_kListAttr[1].SetData(ConstString.Tech, nWuliAddTech, nZhiliTech, nBingliTech);
                // The retinue row folds the Coop bonus into Retinue, so both sources appear on one
                // line.
                m_kListAttr[2].SetData(ConstString.Retinue, nWuliAddRetinue + nWuliAddCoop, nZhiliRetinue + nZhiliCoop, nBingliRetinue + nBingliCoop);
                m_kListAttr[3].SetData(ConstString.UI_CardOpreation_Title04, nWuliAddStone, nZhiliStone, nBingliStone);
            }
            else
            {
                m_kListAttr[0].SetData(ConstString.RT_Weapon, nWuliAddWeapon, nZhiliWeapon, nBingliWeapon);
                m_kListAttr[1].SetData(ConstString.UI_CardOpreation_Title05, nWuliAddTraining, nZhiliTraining, nBingliTraining);
                m_kListAttr[2].SetData(ConstString.UI_CardOpreation_Title07, nWuliAddJuexing, nZhiliJuexing, nBingliJuexing);
                m_kListAttr[3].gameObject.SetActive(false);
            }

            // Here the style comes from the owned card found by guid, not from m_kCard. A missing
            // style row stops the method after the stats are already written.
            CSVCardStyleBonus.Item citem = CSVCardStyleBonus.Instance().GetItem(
                Singleton<SYSCardSystem>.Instance().FindOneCard(m_nGuid).Style()
                );
            if (citem == null)
            {
                SYSInfoSystem.Instance().AddUIMessageNotice("Error Style");
                return;
            }

            m_kLabType.text = ConstString.BuduiUI_WarriorType + "[FFCC33]" + citem.strStyleName;
        }
    }

    /// <summary>
    /// Lists every combined-attack entry of the card, one per line, and hides the section when the
    /// card has none. A missing CSV row for the card returns without changing the section's
    /// visibility or text.
    /// </summary>
    private void updateCooperation()
    {
        List<CoopInfo> list = m_kCard.GetCoopInfo();
        if (list == null || list.Count == 0)
        {
            m_kCooperation.SetActive(false);
            return;
        }

        string strCoop = string.Empty;

        CSVCard.Item csCard = CSVCard.Instance().GetItem(m_kCard.GetCsvId());
        if (csCard == null)
        {
            Debug.LogWarning("error troop id");
            return;
        }

        for (int i = 0; i < list.Count; ++i)
        {
            if (i != 0)
            {
                strCoop += "\n";
            }

            List<int> csvlist = new List<int>();
            // The troop id maps to one or more CSV card ids. After sorting, the smallest id
            // supplies the name shown in the description.
            csvlist = SYSCardSystem.GetCsvIDListByTroopID(list[i].nCoopID);
            csvlist.Sort();

            CSVCard.Item csItem = CSVCard.Instance().GetItem(csvlist[0]);
            if (csItem != null)
            {
                // Entries whose CSV row is missing add nothing except the separating newline.
                strCoop += "[FFCC33]" + string.Format(ConstString.UI_NameWithKuang, list[i].strCoopName) + "[-]"+ UTF8String.GetCoopDesc(csItem.strName, list[i].fCoopBonus);
            }
        }

        m_kLabCooperation.text = strCoop;
        m_kCooperation.SetActive(true);
    }

    /// <summary>
    /// Shows the icons of the weapon types the card can equip and, when found, the equipped weapon.
    /// The weapon view stays hidden otherwise, and UpdatePosition sizes the section from that
    /// visibility.
    /// </summary>
    private void updateWeapon()
    {
        // The weapon view is created once and reused. It is parented under the weapon section, so
        // it moves with it.
        if (m_kUIWeapon == null)
        {
            m_kUIWeapon = SYSMagicWeapon.GetUIWeapon();
            m_kUIWeapon.transform.parent = m_kWeapon.gameObject.transform;
            m_kUIWeapon.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_kUIWeapon.transform.localPosition = new Vector3(-5.0f, -160.0f, -0.5f);
        }
        // Hidden up front, so only a weapon found below makes it visible.
        m_kUIWeapon.gameObject.SetActive(false);
        m_kLabStaticWeapon.text = ConstString.CanEquipWeapon;

        // The icon row starts 25 units right of the label's rendered width. For example, label x
        // 10 and width 100 at scale 1 give x 135, with y 6 below the label.
        float fIconX = m_kLabStaticWeapon.transform.localPosition.x + m_kLabStaticWeapon.relativeSize.x * m_kLabStaticWeapon.transform.localScale.x + 25.0f;
        m_kObjIcon.transform.localPosition = new Vector3(fIconX, m_kLabStaticWeapon.transform.localPosition.y - 6.0f, 0.0f);

        CSVCard.Item csItem = CSVCard.Instance().GetItem(m_kCard.GetCsvId());
        if (csItem == null)
        {
            return;
        }

        List<int> list = new List<int>();
        for (int i = 0; i < csItem.arrWeaponType.Length; ++i)
        {
            // Only type values 1 to 5 are kept: 0 and anything above 5 are skipped.
            if (csItem.arrWeaponType[i] == 0 || csItem.arrWeaponType[i] > 5)
            {
                continue;
            }
            list.Add(csItem.arrWeaponType[i]);
        }

        // When there are more valid types than texture slots, the method stops before touching the
        // icons or the equipped weapon.
        if (list.Count > m_kWeaponTypeList.Count)
        {
            return;
        }

        for (int i = 0; i < m_kWeaponTypeList.Count; ++i)
        {
            m_kWeaponTypeList[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < list.Count; ++i)
        {
            RenderUtility.LoadUITexture(m_kWeaponTypeList[i], Singleton<SYSMagicWeapon>.Instance().GetTypeIcon(list[i]));
            m_kWeaponTypeList[i].gameObject.SetActive(true);
        }

        // Without a snapshot, the equipped weapon is found through the troop record for m_nGuid.
        // With a snapshot, the weapon is parsed from the snapshot's own data.
        if(m_kSingleCard == null)
        {
            sanguoprotocol.SCDataTroops.OneTroop card = SYSBuduiSystem.GetOneTroop(m_nGuid);
            if (card != null)
            {
                MagicWeapon iWeaponClient = Singleton<SYSMagicWeapon>.Instance().GetMagicWeapon(card.magicweaponguid);
                if (iWeaponClient != null)
                {
                    m_kUIWeapon.SetWeapon(iWeaponClient, false);
                    m_kUIWeapon.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            MagicWeapon iWeapon = Singleton<SYSMagicWeapon>.Instance().ParseWeapon(m_kSingleCard.iWeapon);
            if (iWeapon != null)
            {
                m_kUIWeapon.SetWeapon(iWeapon, false);
                m_kUIWeapon.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Fills the active skill's name, morale cost and description, and records the voice clip name.
    /// A missing skill row returns early, leaving the previous text and sound in place.
    /// </summary>
    private void updateSkill()
    {
        SYSBattleSystem.CSVSkillItem csSkillItem = Singleton<SYSBattleSystem>.Instance().GetCSVSkill(m_kCard.SkillId());
        if (csSkillItem == null)
        {
            Debug.LogWarning("error skill id");
            return;
        }

        // Assigned with =, so repeated SetCardData calls keep a single sound handler.
        UIEventListener.Get(m_kSkillSoundBtn).onClick = OnPlaySkillSound;
        m_kLabSkillName.text = string.Format(ConstString.UI_CardDetail_SkillDesc,csSkillItem.strName, csSkillItem.fNeedMorale.ToString());

        // The description comes from the owned card by guid, from CSV data for m_kCard, or from a
        // temporary Card built from the snapshot, in that order of preference.
        if (m_nGuid != SYSCardSystem.INVALID_GUID)
        {
            m_kLabSkillDetail.text = Singleton<SYSCardSystem>.Instance().GetCardSkillDesc(m_nGuid);
        }
        else
        {
            if (m_kSingleCard == null)
            {
                m_kLabSkillDetail.text = Singleton<SYSCardSystem>.Instance().GetCardSkillDesc(m_kCard, false);
            }
            else
            {
                Card kFakeCard = Singleton<SYSCardSystem>.Instance().SetFakeCard(m_kSingleCard);
                m_kLabSkillDetail.text = Singleton<SYSCardSystem>.Instance().GetFakeCardSkillDesc(kFakeCard);
            }
        }
        CSVCard.Item csCardItem = CSVCard.Instance().GetItem(m_kCard.GetCsvId());
        if (csCardItem == null)
        {
            Debug.LogWarning("error card id of skill");
            return;
        }

        m_strSkillSound = csCardItem.strSkillVoice;
    }

    private void OnPlaySkillSound(GameObject kGo)
    {
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_CARD, m_strSkillSound);
    }

    /// <summary>
    /// Rebuilds m_lPassive from the guid, the CSV card id or the snapshot with its parsed weapon.
    /// It then shows one slot per id, or hides the section when the list is empty.
    /// </summary>
    private void updatePassiveSkill()
    {
        m_lPassive = new List<int>();
        if (m_nGuid != SYSCardSystem.INVALID_GUID)
        {
            SYSBuduiSystem.GetCardAttrs(m_nGuid, m_lPassive);
        }
        else
        {
            if (m_kSingleCard == null)
            {
                Singleton<SYSCardSystem>.Instance().GetCardAttrs(m_kCard.GetCsvId(), m_lPassive);
            }
            else
            {
                Card card = Singleton<SYSCardSystem>.Instance().SetFakeCard(m_kSingleCard);
                MagicWeapon MagicWeaponItem = Singleton<SYSMagicWeapon>.Instance().ParseWeapon(m_kSingleCard.iWeapon);
                m_lPassive = Singleton<SYSCardSystem>.Instance().GetFakeCardPassiveSkill(card, MagicWeaponItem);
            }
        }

        // All slots are hidden first, so slots left over from a previous card do not stay visible.
        foreach (UICardPassiveSkillItem item in m_kPassiveSkillItemList)
        {
            item.gameObject.SetActive(false);
        }

        if (m_lPassive.Count == 0)
        {
            m_kPassiveSkill.SetActive(false);
            return;
        }
        m_kPassiveSkill.SetActive(true);
        for (int i = 0; i < m_lPassive.Count; ++i)
        {
            m_kPassiveSkillItemList[i].SetSkillID(m_lPassive[i]);
        }
    }

    /// <summary>
    /// Shows the FriendSkillId skill's bracketed name and description. The section is hidden when
    /// that skill has no CSV row.
    /// </summary>
    private void updateAssistSkill()
    {
        SYSBattleSystem.CSVSkillItem csSkillItem = Singleton<SYSBattleSystem>.Instance().GetCSVSkill(m_kCard.FriendSkillId());
        if (csSkillItem == null)
        {
            Debug.LogWarning("error assive skill id");
            m_kAssistSkill.SetActive(false);
            return;
        }
        m_kAssistSkill.SetActive(true);
        m_kAssistSkillDesc.text = "[FFCC33]" + string.Format(ConstString.UI_NameWithKuang, csSkillItem.strName) + "[-]"+ csSkillItem.strDesc;
    }

    /// <summary>
    /// Collects up to three recommended ids from each CSVCardRecommend row whose nCardId equals
    /// this card. Ids without a CSVCard row are skipped, and the section is hidden when none
    /// remain.
    /// </summary>
    private void updateRecommendCard()
    {
        List<int> list = new List<int>();

        int nCsvId = m_kCard.GetCsvId();
        // Every row is scanned, so several matching rows each add their ids, and duplicates are
        // kept.
        foreach (var item in CSVCardRecommend.Instance().m_kItems)
        {
            if (item.Value.nCardId == nCsvId)
            {
                if (CheckCard(item.Value.nRecommendId1))
                {
                    list.Add(item.Value.nRecommendId1);
                }
                if (CheckCard(item.Value.nRecommendId2))
                {
                    list.Add(item.Value.nRecommendId2);
                }
                if (CheckCard(item.Value.nRecommendId3))
                {
                    list.Add(item.Value.nRecommendId3);
                }
            }
        }

        if (list.Count == 0)
        {
            m_kRecommendCard.SetActive(false);
            return;
        }

        m_kRecommendCard.SetActive(true);

        for (int i = 0; i < kRecoomendCardList.Count; ++i)
        {
            kRecoomendCardList[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < list.Count; ++i)
        {
			
            // The second argument is true only when the panel was opened without a guid.
            kRecoomendCardList[i].SetCardID(list[i], m_nGuid == SYSCardSystem.INVALID_GUID);
        }
    }

    /// <summary>
    /// Returns true exactly when CSVCard has a row for the id.
    /// </summary>
    private bool CheckCard(int nId)
    {
        CSVCard.Item csi = CSVCard.Instance().GetItem(nId);
        if (csi == null)
        {
            return false;
        }
        return true;
    }
    private void updateDesc()
    {
        m_kLabelWarriorDesc.text = m_kCard.Desc();
    }
    /// <summary>
    /// Opens the help screen and nudges it 1 unit forward in z so it draws in front.
    /// </summary>
    private void OnInfo(GameObject kGo)
    {
        GameObject kObj = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, 4
            );
        if (kObj == null)
        {
            return;
        }
        kObj.transform.localPosition += new Vector3(0.0f, 0.0f, -1.0f);
    }

    /// <summary>
    /// Lays the sections out top to bottom. Each section's height is subtracted from the y of every
    /// section below it, so a section's final y is the reset y minus the heights of all sections
    /// above it. It relies on SetCardData having reset all sections to the attribute panel's y.
    /// </summary>
    private void UpdatePosition()
    {
        // The first 280 units make room for the attribute panel and apply to every section below
        // it.
        Vector3 PosStep = new Vector3(0, 280, 0);
        m_kCooperation.transform.localPosition  -= PosStep;
        m_kWeapon.transform.localPosition  -= PosStep;
        m_kSkill.transform.localPosition  -= PosStep;
        m_kPassiveSkill.transform.localPosition  -= PosStep;
        m_kAssistSkill.transform.localPosition  -= PosStep;
        m_kRecommendCard.transform.localPosition  -= PosStep;
        m_kWarriorDesc.transform.localPosition  -= PosStep;

        //合击
        if (m_kCooperation.activeSelf)
        {
            // Height is 65 plus the label's scaled height, and the background is 40 shorter. For
            // example, a 40-unit label gives a 105 step and a 65-high background.
            float fCooperationBgStep = 65 + m_kLabCooperation.relativeSize.y * m_kLabCooperation.transform.localScale.y;
            Vector3 PosCooperationStep = new Vector3(0, fCooperationBgStep, 0);
            m_kSprCooperationBg.transform.localScale = new Vector3(m_kSprCooperationBg.transform.localScale.x, fCooperationBgStep - 40, -0.5f);
            m_kWeapon.transform.localPosition  -= PosCooperationStep;
            m_kSkill.transform.localPosition  -= PosCooperationStep;
            m_kPassiveSkill.transform.localPosition  -= PosCooperationStep;
            m_kAssistSkill.transform.localPosition  -= PosCooperationStep;
            m_kRecommendCard.transform.localPosition  -= PosCooperationStep;
            m_kWarriorDesc.transform.localPosition  -= PosCooperationStep;
        }

        // A visible weapon view needs 210 units with a 190-high background. Icons alone need 110
        // units with a 70-high background.
        float fWeaponBgStep;
        if (m_kUIWeapon.gameObject.activeSelf)
        {
            fWeaponBgStep = 210;
            m_kSprWeaponBg.transform.localScale = new Vector3(m_kSprWeaponBg.transform.localScale.x, 190, -0.5f);
        }
        else
        {
            fWeaponBgStep = 110;
            m_kSprWeaponBg.transform.localScale = new Vector3(m_kSprWeaponBg.transform.localScale.x, 70, -0.5f);
        }

        Vector3 PosWeaponBgStep = new Vector3(0, fWeaponBgStep, 0);
        m_kSkill.transform.localPosition  -= PosWeaponBgStep;
        m_kPassiveSkill.transform.localPosition  -= PosWeaponBgStep;
        m_kAssistSkill.transform.localPosition  -= PosWeaponBgStep;
        m_kRecommendCard.transform.localPosition  -= PosWeaponBgStep;
        m_kWarriorDesc.transform.localPosition  -= PosWeaponBgStep;

        //武将技能
        float fSkillBgStep = 110 + m_kLabSkillDetail.relativeSize.y * m_kLabSkillDetail.transform.localScale.y;
        Vector3 PosSkillBgStep = new Vector3(0, fSkillBgStep, 0);
        // The skill section is always counted: 110 plus the description's scaled height, with the
        // background 35 shorter. For example, a 60-unit description gives a 170 step and a
        // 135-high background.
        m_kSprSkillBg.transform.localScale = new Vector3(m_kSprSkillBg.transform.localScale.x, fSkillBgStep - 35, -0.5f);

        m_kPassiveSkill.transform.localPosition  -= PosSkillBgStep;
        m_kAssistSkill.transform.localPosition  -= PosSkillBgStep;
        m_kRecommendCard.transform.localPosition  -= PosSkillBgStep;
        m_kWarriorDesc.transform.localPosition  -= PosSkillBgStep;

        //武将天赋技能
        if (m_kPassiveSkill.activeSelf)
        {
            // Passive skills use a fixed 150 step, with a 110-high background.
            float fPassiveBgStep = 150;
            Vector3 PosPassivekillBgStep = new Vector3(0, fPassiveBgStep, 0);
            m_kSprPassiveBg.transform.localScale = new Vector3(m_kSprPassiveBg.transform.localScale.x, fPassiveBgStep - 40, -0.5f);
            m_kAssistSkill.transform.localPosition  -= PosPassivekillBgStep;
            m_kRecommendCard.transform.localPosition  -= PosPassivekillBgStep;
            m_kWarriorDesc.transform.localPosition  -= PosPassivekillBgStep;
        }

        //武将人脉技能
        if (m_kAssistSkill.activeSelf)
        {
            // Height is 80 plus the description's scaled height, and the background is 40 shorter.
            float fAssiveSkillBgStep = 80 + m_kAssistSkillDesc.relativeSize.y * m_kAssistSkillDesc.transform.localScale.y;
            Vector3 PosAssiveSkillBgStep = new Vector3(0, fAssiveSkillBgStep, 0);
            m_kSprAssistBg.transform.localScale = new Vector3(m_kSprAssistBg.transform.localScale.x, fAssiveSkillBgStep - 40, -0.5f);
            m_kRecommendCard.transform.localPosition  -= PosAssiveSkillBgStep;
            m_kWarriorDesc.transform.localPosition  -= PosAssiveSkillBgStep;
        }

        //武将推荐
        if (m_kRecommendCard.activeSelf)
        {
            // The background is scaled to 185, but the description below moves only 200 of the
            // 220.
            float fRecomendBgStep = 220;
            Vector3 PosRecommendBgStep = new Vector3(0, fRecomendBgStep - 20, 0);
            m_kSprRecommendBg.transform.localScale = new Vector3(m_kSprRecommendBg.transform.localScale.x, fRecomendBgStep - 35, -0.5f);
            m_kWarriorDesc.transform.localPosition  -= PosRecommendBgStep;
        }

        //武将简介
        if (m_kWarriorDesc.activeSelf)
        {
            // Only the description background is resized, to the label's scaled height plus 60,
            // since no section follows it.
            float fDescBgStep = 60 + m_kLabelWarriorDesc.relativeSize.y * m_kLabelWarriorDesc.transform.localScale.y;
            m_kSprWarriorBg.transform.localScale = new Vector3(m_kSprWarriorBg.transform.localScale.x, fDescBgStep, -0.5f);
        }

        if (m_kSpring != null)
        {
            // Targets y 0 and re-enables the spring, so the panel moves back to that position
            // after each relayout.
            m_kSpring.target.y = 0;
            m_kSpring.enabled = true;
        }
    }

    /// <summary>
    /// Flips which of the two attribute panels is visible. Afterwards exactly one of them is
    /// active.
    /// </summary>
    private void OnShowAttr(GameObject kGo)
    {
        if (m_kObjNomarlAttr.activeSelf)
        {
            m_kObjNomarlAttr.SetActive(false);
            m_kObjAllAttr.SetActive(true);
        }
        else
        {
            m_kObjNomarlAttr.SetActive(true);
            m_kObjAllAttr.SetActive(false);
        }
    }

    /// <summary>
    /// Alternates between view types 1 and 2 and redraws only the attribute rows. Other sections
    /// and the layout are unchanged.
    /// </summary>
    private void OnShowChangeAttrType(GameObject kGo)
    {
        if (m_nAttrShowType == 1)
        {
            m_nAttrShowType = 2;
        }
        else
        {
            m_nAttrShowType = 1;
        }
        updateAttr();
    }


    }
