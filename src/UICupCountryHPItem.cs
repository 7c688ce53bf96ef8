/*
 * Draws a floating tag above one battle warrior, or above a wall, with a name, a power-level badge
 * and a pool of damage-number labels. SetData binds the warrior and sets up the name and badge,
 * and SetWall switches the item to wall mode. Which mode is set decides which damage message the
 * item reacts to and how its anchor is offset. Awake clones the label pool from a template and
 * subscribes both ShowDamage overloads to broadcast messages, and OnDestroy unsubscribes them.
 * Each frame, Update checks for death, moves the tag to the warrior's projected UI position and
 * refreshes the name text.
 */
using UnityEngine;

using System.Collections.Generic;
using ProtoBuf;

public class UICupCountryHPItem : MonoBehaviour {
    /// <summary>
    /// Sets the size of the damage-label pool, and GetTileSprText also uses it as the fallback
    /// level.
    /// </summary>
    private static readonly int ms_MaxDamageLabelCount = 10;
    /// <summary>
    /// Depth step per slot. SetData multiplies it by nPos, so nPos 3 gives 0.3, which is then
    /// applied as z = -0.3.
    /// </summary>
    private static readonly float m_fPosZOffset = 0.1f;

    public GameObject m_kName;
    public UILabel m_kLabName;
    public UITexture m_kTexZhanliIcon;
    public UISprite m_kSprZhanliNum;    
    public UICupCountryHPMgr m_kHPMgr;
    public GameObject m_kLabelDmg;
    public UIRoot m_kRoot;

    /// <summary>
    /// Next pool slot to hand out. It wraps modulo the pool size, so after ten labels the oldest
    /// one is reused.
    /// </summary>
    int m_nFreeLabelIndex = 0;

    private UIAtlasTypography[] m_kDmgLabels = new UIAtlasTypography[ms_MaxDamageLabelCount];
    private GameObject[] m_kDmgLabelObjs = new GameObject[ms_MaxDamageLabelCount];

	CupCountryBattleWarrior m_kWarrior;
    /// <summary>
    /// Makes _updateState schedule the death timers only once. m_bDeadFlag does the same job for
    /// the delayed HideName call.
    /// </summary>
    bool bDeadFlag = false;
    /// <summary>
    /// When this is false, _updatePosition hides the name on a delay, the same as it does on death.
    /// </summary>
    bool bHideFlag = true;

    int m_nPlayerId;
    int m_nSide;    
    bool m_bWall = false;
    bool m_bDeadFlag = false;
    float m_fPosZ;
    int m_nRefreshTime = 0;    
    int m_nWallSide = (int)SCountryWarrior.ECountryWarriorSide.ESIDE_BLUE;

    Color RedEffect = new Color(0.47843137f, 0.039215688f, 0.039215688f);
    Color BlueEffect = new Color(0.18431373f, 0.17254902f, 0.5647059f);
    Color NoneEffect = new Color(0.0f, 0.0f, 0.0f);

	// Use this for initialization
	void Awake() {        
        _cloneItems();
        // The two overloads are told apart only by the generic parameter types of the listener.
        MessageHelper.AddListener<int, int, int>(MessageName.MN_CC_TroopDamage, ShowDamage);
        MessageHelper.AddListener<int, int, Vector3>(MessageName.MN_CC_BulletHit, ShowDamage);
	}

    /// <summary>
    /// Troop damage is shown only on a non-wall item whose warrior matches both the index and the
    /// side. This expects SetData to have bound m_kWarrior first.
    /// </summary>
    void ShowDamage(int side, int index, int damage) {
        if (!m_bWall && index == m_kWarrior.GetIndex() && side == (int)m_kWarrior.GetWarriorData().m_eSide) {
            UIAtlasTypography kLab = _getFreeLabel();
            List<string> kDatas = new List<string>();

            // Each digit becomes a sprite key, so a damage of 125 gives "Num1", "Num2", "Num5".
            string strDamage = damage.ToString();
            for (int i = 0; i < strDamage.Length; ++i) {
                char c = strDamage[i];                
                kDatas.Add("Num" + c.ToString());
            }
            kLab.Show(kDatas, 0f, true);
            // The colour follows the item's own side: red for the red side and white for any other
            // side.
            if (m_nSide == (int)SCountryWarrior.ECountryWarriorSide.ESIDE_RED) {
                kLab.SetColor(Color.red);
            }
            else {
                kLab.SetColor(Color.white);
            }

            kLab.animation.Play();
        }
    }    

    /// <summary>
    /// Deactivates every pooled label; _getFreeLabel turns them back on one at a time.
    /// </summary>
    void OnDisable() {
        for (int i = 0; i < ms_MaxDamageLabelCount; ++i) {
            m_kDmgLabelObjs[i].SetActive(false);
        }
    }

    /// <summary>
    /// Wall hits reach only items in wall mode whose wall side matches the message. Their digits
    /// are always yellow.
    /// </summary>
    void ShowDamage(int wallSide, int damage, Vector3 pos) {
        if (m_bWall && m_nWallSide == wallSide) {
            UIAtlasTypography kLab = _getFreeLabel();
            List<string> kDatas = new List<string>();

            string strDamage = damage.ToString();
            for (int i = 0; i < strDamage.Length; ++i) {
                char c = strDamage[i];                
                kDatas.Add("Num" + c.ToString());
            }
            kLab.Show(kDatas, 0f, true);
            kLab.SetColor(Color.yellow);
            kLab.animation.Play();
        }
    }    

    void _cloneItems() {        
        for (int i = 0; i < ms_MaxDamageLabelCount; ++i) {
            // Clones are created as siblings of the template under its parent, and the template
            // itself is then hidden so only the clones appear.
            GameObject kObj = NGUITools.AddChild(m_kLabelDmg.transform.parent.gameObject, m_kLabelDmg);
            m_kDmgLabelObjs[i] = kObj;
            m_kDmgLabels[i] = kObj.GetComponent<UIAtlasTypography>();
            m_kDmgLabelObjs[i].SetActive(false);
            kObj.transform.localScale = new Vector3(1f,1f,1f);
        }
        m_kLabelDmg.SetActive(false);
    }

    /// <summary>
    /// Hands out slots round-robin, so when the index is 9 it returns slot 9 and the next call
    /// starts at 0. Each label is reset to the item's origin before it is shown.
    /// </summary>
    UIAtlasTypography _getFreeLabel() {
        int nIndex = m_nFreeLabelIndex;
        ++m_nFreeLabelIndex;
        m_nFreeLabelIndex %= ms_MaxDamageLabelCount;

        UIAtlasTypography kLab = m_kDmgLabels[nIndex];
        m_kDmgLabelObjs[nIndex].transform.localPosition = Vector3.zero;
        m_kDmgLabelObjs[nIndex].SetActive(true);
        if (!kLab.gameObject.activeSelf) {
            kLab.gameObject.SetActive(true);
        }

        return kLab;
    }

    void OnDestroy() {        
        MessageHelper.RemoveListener<int, int, int>(MessageName.MN_CC_TroopDamage, ShowDamage);
        MessageHelper.RemoveListener<int, int, Vector3>(MessageName.MN_CC_BulletHit, ShowDamage);
    }
	// Update is called once per frame
	void Update () {    
        _updateState();
        _updatePosition(m_kWarrior);
        _updateName();
	}
	
	/// <summary>
	/// The name outline colour follows the side, and the local player's own name is drawn yellow
	/// with no outline. The side argument is used only for the power lookup, and the badge appears
	/// only when that power is above 0.
	/// </summary>
	public void SetData (ESide side, CupCountryBattleWarrior data, int nPos) {
        m_kWarrior = data;        
        m_nPlayerId = m_kWarrior.GetWarriorData().m_playerId;
        m_nSide = (int)m_kWarrior.GetWarriorData().m_eSide;

        string sName = SYSCupCountrySystem.Instance().GetCreatureName(m_nPlayerId, m_nSide, (int)m_kWarrior.GetWarriorMiliType(), m_kWarrior.GetIndex());
        m_kLabName.text = sName;

        if (m_nSide == (int)SCountryWarrior.ECountryWarriorSide.ESIDE_RED) {
            m_kLabName.effectColor = RedEffect;
        }
        else {
            m_kLabName.effectColor = BlueEffect;
        }

        if (m_nPlayerId == PlayerData.Instance().GetPlayerID()) {
            m_kLabName.color = new Color(1f, 0.94509804f, 0.16078432f);
            m_kLabName.effectColor = NoneEffect;
        }

        int zhanli = SYSCupCountrySystem.Instance().GetCreatureZhanli((int)side, m_nPlayerId);

        if (zhanli > 0) {
            int iLevel = SYSInfoSystem.Instance().GetZhanliLevel(zhanli);
            RenderUtility.LoadUITexture(m_kTexZhanliIcon, "UI/PlayerName/" + GetTileSprText(iLevel),
                     RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            m_kSprZhanliNum.spriteName = GetNumSprText(iLevel);
            m_kTexZhanliIcon.gameObject.SetActive(true);
            m_kSprZhanliNum.gameObject.SetActive(true);
        }
        else {
            m_kTexZhanliIcon.gameObject.SetActive(false);
            m_kSprZhanliNum.gameObject.SetActive(false);
        }        

        m_fPosZ = nPos * m_fPosZOffset;        

        this.gameObject.SetActive(true);
	}

    /// <summary>
    /// Hides the name and the badge. From then on the item reacts only to wall hits and its anchor
    /// is shifted along z.
    /// </summary>
    public void SetWall(int side) {
        m_bWall = true;
        m_nWallSide = side;
        m_kName.SetActive(false);        
        m_kSprZhanliNum.gameObject.SetActive(false);
        m_kTexZhanliIcon.gameObject.SetActive(false);
    }

    void _updateName() {
        if (m_kWarrior == null) {
            return;
        }
        m_kLabName.text = SYSCupCountrySystem.Instance().GetCreatureName(m_nPlayerId, m_nSide, (int)m_kWarrior.GetWarriorMiliType(), m_kWarrior.GetIndex());
    }

    void _updatePosition (CupCountryBattleWarrior kW) {
        if (m_kWarrior == null) {
            return;
        }
        bool isDead = m_kWarrior.IsDead();
        Vector3 kPos = kW.GetUIPosition();

        if (Camera.main == null) {
            return;
        }
        // Raises the anchor 4.5 world units above the warrior. A wall is then moved 40 units along
        // z: back for the blue side and forward for any other side.
        kPos.y += 4.5f;
        if (m_bWall) {
            if (m_nWallSide != (int)SCountryWarrior.ECountryWarriorSide.ESIDE_BLUE) {
                kPos.z += 40f;
            }
            else {
                kPos.z -= 40f;
            }
        }
        Vector3 screenPos = m_kRoot.TransformToUIPos(Camera.main, kPos);
        // Lifts the tag 20 UI units above the projected point.
        screenPos.y += 20f;

        // The tag is placed only when the projected depth lies strictly between 0 and 250;
        // otherwise the name is hidden at once.
        if (screenPos.z > 0 && screenPos.z < 250) {
            // If the warrior is dead or the hide flag is cleared, HideName runs 1.5 s later.
            // m_bDeadFlag makes sure this delayed call is scheduled only once.
            if (!bHideFlag || isDead) {
                if (!m_bDeadFlag) {
                    m_bDeadFlag = true;
                    Invoke("HideName", 1.5f);
                }
            }
            else {
                m_kName.gameObject.SetActive(true);
            }

            // All three coordinates are overwritten, so the starting value does not matter. z
            // comes from the depth slot, which keeps overlapping tags ordered.
            Vector3 kPos2 = this.gameObject.transform.position;
            kPos2.x = screenPos.x;
            kPos2.y = screenPos.y;            
            kPos2.z = -m_fPosZ;
            this.gameObject.transform.localPosition = kPos2;
        }
        else {            
            HideName();
        }
    }

    void HideName() {
        m_kName.SetActive(false);
    }

    void _updateState() {
        // Schedules ShowFx after 1 s and HideFX after 3 s, once per item.
        if (m_kWarrior != null && m_kWarrior.IsDead() && !bDeadFlag) {
            Invoke("ShowFx", 1f);
            bDeadFlag = true;

            Invoke("HideFX", 3f);
        }
    }

    void ShowFx() { }
    void HideFX() { }

    public void SetHideFlag(bool flag) {
        bHideFlag = flag;
    }

    private string GetTileSprText(int iLevel)
    {
        string sText = string.Empty;
        // A level below 1 falls back to 10 for the badge texture. GetNumSprText has no such
        // fallback.
        if(iLevel < 1)
            iLevel = ms_MaxDamageLabelCount;

        CSVZhanliLevel.Instance().GetCityText( iLevel, ref sText );
        return sText;
    }

    private string GetNumSprText(int iLevel)
    {
        string sText = string.Empty;
        CSVZhanliLevel.Instance().GetCityNumber( iLevel, ref sText );
        return sText;
    }
}
