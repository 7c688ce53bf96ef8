/*
 * Keeps a floating bar over one battlefield warrior: each frame Update reads the warrior bound by
 * SetGlobalIndex for its name, HP percent, force and position, fills ten HP segment sprites and
 * labels, and projects the bar into screen space. A nested DamageNumLogic, built in Start, turns
 * damage, cure, force and intelligence changes on the warrior's data into pooled floating number
 * labels, showing each one once by comparing dirty counters. LogicHide, LogicShow,
 * ShowSkillTargetFlag and PlaySpecialFx do nothing until Start has run. Special effects are loaded
 * once per path, detached from the bar and moved along with it every frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIHPBarItem : MonoBehaviour
{
    public AnimationClip m_kAnimClipCure;
    public AnimationClip m_kAnimClipStrengthen;
    public AnimationClip m_kAnimClipWeaken;
    /// <summary>
    /// Handed to DamageNumLogic in _init, which indexes it by _getAnimType's result, so it needs a
    /// clip in each of the four AnimType slots from AT_DAMAGE_NORMAL to AT_CURE_SKILL.
    /// </summary>
    public AnimationClip[] m_kAnimClips = new AnimationClip[4];

    public UILabel m_kName;
    public UILabel m_kLabelWuli;
    public UISprite m_kBackGround;
    /// <summary>
    /// Ten HP segments: _setHP shows the first round(percent*10) of them, and _setMiliType may swap
    /// the sprite on the trailing ones.
    /// </summary>
    public UISprite[] m_kBloodArray = new UISprite[ms_nBloodSpriteUnits];
    public UISprite m_kSkillTargetFlag;

    public GameObject m_kLabelDmgNumParent;
    public UITexture m_kTexMiliType;
    public GameObject m_kTextureSheShen;

    /// <summary>
    /// Cleared by SetInUse(false); LogicHide, LogicShow and _updatePosition act only while it is
    /// true, and Update sets it back to true whenever it runs.
    /// </summary>
    private bool m_bInUse = true;
    /// <summary>
    /// False between LogicHide and LogicShow; while false, _updatePosition leaves the bar where it
    /// is.
    /// </summary>
    private bool m_bLogicShow = true;

    /// <summary>
    /// Stays empty until the first Update caches the warrior's name, which is also the moment the
    /// side-colored background is chosen.
    /// </summary>
    private string m_strName = string.Empty;
	
	public Vector3 m_kFxPos;
	public Vector3 m_kFxScale;
	/// <summary>
	/// One offset from the bar to its effects, shared by every cached effect and taken from the
	/// most recently created one in PlaySpecialFx.
	/// </summary>
	private Vector3 m_kFxLocalPos;

    /// <summary>
    /// Cached once in Start; _show toggles these so the bar can disappear without deactivating its
    /// GameObject, which keeps Update running.
    /// </summary>
    private Renderer[] m_kRenderers;
    private DamageNumLogic m_kDamageLogic;
    private Warrior m_kWarrior;

    private const int ms_nBloodSpriteUnits = 10;

    /// <summary>
    /// Effect instances keyed by the resource path passed to PlaySpecialFx; they are not children
    /// of the bar, so OnDestroy destroys them explicitly.
    /// </summary>
    private Dictionary<string, GameObject> m_kFxs = new Dictionary<string, GameObject>();
    private GameObject m_kTrapFx;

    public enum COLOR
    {
        RED = 0,
        GREEN,
        YELLOW,
    }

    /// <summary>
    /// Hides the flags and caches renderers before _init; because _init reads m_kWarrior,
    /// SetGlobalIndex has to be called before the first frame for the damage logic and troop icon
    /// to see the warrior.
    /// </summary>
    void Start()
    {
        m_kTextureSheShen.SetActive(false);
        m_kSkillTargetFlag.gameObject.SetActive(false);
        m_kRenderers = gameObject.GetComponentsInChildren<Renderer>();

        _init();
    }

    void Update()
    {
        // Without a warrior the bar deactivates itself; Unity then stops calling Update, so the
        // bar stays hidden until SetInUse or LogicShow activates it again.
        if (null == m_kWarrior)
        {
            gameObject.SetActive(false);
            return;
        }
        else
            gameObject.SetActive(true);

        m_bInUse = true;

        // Name goes before force because _updateForce copies the cached m_strName into the label.
        _updateName(m_kWarrior);
        _updateHP(m_kWarrior);
        _updateForce(m_kWarrior);
        _updatePosition(m_kWarrior);

        m_kDamageLogic.Update();
		
		// Effects were detached from the bar in PlaySpecialFx, so each active one is moved by hand
		// to keep its world offset from the bar; inactive ones stay where they were left.
		foreach(var fx in m_kFxs)
		{
			if (fx.Value.activeSelf)
				fx.Value.transform.position = transform.position + m_kFxLocalPos;
		}
    }

    bool m_bInit = false;

    /// <summary>
    /// Effects are not children of the bar, so they would outlive it unless destroyed here.
    /// </summary>
    void OnDestroy()
    {
        foreach (GameObject fxObj in m_kFxs.Values)
            Destroy(fxObj);

        m_kFxs.Clear();
    }

    /// <summary>
    /// Builds the damage-number logic around the label template and the current m_kWarrior, copies
    /// the inspector clips into it and then marks the item initialized; DamageNumLogic's
    /// constructor destroys the template object.
    /// </summary>
    private void _init()
    {
        m_kDamageLogic = new DamageNumLogic(m_kLabelDmgNumParent, m_kWarrior);
        // Replaces the logic's own four-slot array with the inspector array, so that array's
        // length and order decide which clip each AnimType plays.
        m_kDamageLogic.m_kAnimClips = m_kAnimClips;
        m_kDamageLogic.m_kAnimClipCure = m_kAnimClipCure;
        m_kDamageLogic.m_kAnimClipStrengthen = m_kAnimClipStrengthen;
        m_kDamageLogic.m_kAnimClipWeaken = m_kAnimClipWeaken;

        m_bInit = true;

        _setMiliType();
    }

    /// <summary>
    /// Runs once from _init, so the icon and shield segments reflect the warrior bound at Start
    /// time; MT_Num and any unlisted model type share one fallback icon.
    /// </summary>
    private void _setMiliType()
    {
        Warrior pWarrior = m_kWarrior;
        if (null != pWarrior)
        {
            switch (CSVUtility.GetModelType(pWarrior.GetData().m_eMiliType))
            {
                case EMiliType.MT_GongBing:
                    RenderUtility.LoadUITexture(m_kTexMiliType, "Battlefield/icon_gong_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
                    break;
                case EMiliType.MT_QiangBing:
                    RenderUtility.LoadUITexture(m_kTexMiliType, "Battlefield/icon_qiang_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
                    break;
                case EMiliType.MT_QiBing:
                    RenderUtility.LoadUITexture(m_kTexMiliType, "Battlefield/icon_qi_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
                    break;
                case EMiliType.MT_Num:
                default:
                    RenderUtility.LoadUITexture(m_kTexMiliType, "Battlefield/icon_jiguan_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
                    break;
            }

            float chunjiTroopBuff = 0f;
            CSVPassiveSkill.Item Temp;
            // Only model types ordered at or before MT_QiBing look up the ES_XiongShi passive;
            // others keep a buff of zero and get no shield segments.
            if (CSVUtility.GetModelType(pWarrior.GetData().m_eMiliType) <= EMiliType.MT_QiBing)
            {
                Temp = Singleton<SYSBattleSystem>.Instance().GetCardPassiveItemByCSVID(pWarrior.GetSide(), pWarrior.GetCSVID(),EPassiveSkill.ES_XiongShi);
                if (Temp != null)
                    chunjiTroopBuff = Temp.fTroopBuffs;
            }


            // Segments past the unbuffed share of HP get the shield sprite. Example: fTroopBuffs
            // 0.25 gives hpScale 1/1.25 = 0.8 and idx 8, so segments 8 and 9 change; a buff of 0
            // gives idx 10 and changes none.
            float hpScale = (1f) / (1 + chunjiTroopBuff);
            int idx =(int)( ms_nBloodSpriteUnits* hpScale);
            for(int i= idx;i<ms_nBloodSpriteUnits;i++)
            {
                m_kBloodArray[i].spriteName = "sheild_1";
            }
        }
    }

    private void _updateHP(Warrior kW)
    {
        _setHP(kW.GetHPPercent());
    }

    private void _setHP(float fPercent)
    {
        // Rounds to whole tenths: 0.46 gives 4.6, which rounds to 5, so segments 0 through 4 stay
        // active; a percent of 1 or more shows all ten and 0 or less shows none.
        int nShowNum = Mathf.RoundToInt(fPercent * 10);
        for (int i = 0; i < ms_nBloodSpriteUnits; ++i)
        {
            if (i < nShowNum)
                m_kBloodArray[i].gameObject.SetActive(true);
            else
                m_kBloodArray[i].gameObject.SetActive(false);
        }
    }

    private void _updateName(Warrior kW)
    {
        // The lookup runs only while the cached name is empty, so a warrior whose GetName returns
        // an empty string is looked up again every frame.
        if (string.IsNullOrEmpty(m_strName))
        {
            m_strName = kW.GetName();
            if (m_kWarrior.GetSide() == (int)WarriorData.SIDE.ENEMY)
            {
                m_kBackGround.spriteName = "bg_red";
            }
            else
            {
                m_kBackGround.spriteName = "bg_blue";
            }
            
        }
    }

    private void _updateForce(Warrior kW)
    {
        int nForce = Mathf.RoundToInt(kW.GetForce());

        m_kName.text = m_strName;
        // The layout is rewritten every frame: Thai, English and Vietnamese get a label with
        // lineWidth 0 at one offset, and every other language gets a lineWidth of 20 at another
        // offset.
        switch (Singleton<SdkInterface>.Instance().Data.Language)
        {
            case RegionLanguage.Thailand:
            case RegionLanguage.English:
            case RegionLanguage.Vietnam:
                m_kName.transform.localPosition = new Vector3(-5f, 88f, -10f);
                m_kName.lineWidth = 0;
                break;

            default:
                {
                    m_kName.transform.localPosition = new Vector3(-26f, 73f, -10f);
                    m_kName.lineWidth = 20;
                    break;
                }
        }

        m_kLabelWuli.text = UTF8String.FormatHPBarString(nForce);
    }

    /// <summary>
    /// Also switches the GameObject on or off directly, so a bar taken out of use stops updating
    /// and is ignored by LogicHide and LogicShow.
    /// </summary>
    public void SetInUse(bool bInUse)
    {
        m_bInUse = bInUse;
        gameObject.SetActive(bInUse);
    }

    /// <summary>
    /// A lookup that returns null leaves m_kWarrior null, which makes the next Update hide the bar.
    /// </summary>
    public void SetGlobalIndex(int nGlobalIndex)
    {
        m_kWarrior = Game.Instance().GetBattlefield().GetWarriors().GetWarriorByGlobalID(nGlobalIndex);
    }

    /// <summary>
    /// Does nothing before Start has run or while the item is out of use; otherwise it hides the
    /// object and blocks _updatePosition until LogicShow.
    /// </summary>
    public void LogicHide()
    {
        if (!m_bInit)
        {
            return;
        }

        if (m_bInUse)
        {
            gameObject.SetActive(false);
            m_bLogicShow = false;
        }
    }

    /// <summary>
    /// Counterpart of LogicHide; it also replays every pooled label's animation through
    /// DamageNumLogic.Resume.
    /// </summary>
    public void LogicShow()
    {
        if (!m_bInit)
        {
            return;
        }

        if (m_bInUse)
        {
            gameObject.SetActive(true);
            m_kDamageLogic.Resume();
            m_bLogicShow = true;
        }
    }

    private void _updatePosition(Warrior kW)
    {
        Vector3 vPos = kW.GetPos();

        // With no main camera, an item out of use or a logic-hidden bar, the method returns early,
        // and the bar keeps its last position and renderer state.
        if (null == Camera.main)
            return;

        if (!m_bInUse)
            return;

        if (!m_bLogicShow)
            return;

        // Anchors the bar 4.5 world units above the warrior, then shifts the screen pixels so that
        // (0,0) is the screen center: on a 1920x1080 screen, pixel (960,540) becomes (0,0). The
        // integer division drops half a pixel on odd screen sizes.
        vPos.y += 4.5f;
        Vector3 kScreenPos = Camera.main.WorldToScreenPoint(vPos);
        kScreenPos.y -= Screen.height / 2;
        kScreenPos.x -= Screen.width / 2;

        // Screen-space z is the distance in front of the camera in world units; a point behind the
        // camera (z <= 0) or 150 or more away gets its renderers disabled instead.
        if (kScreenPos.z > 0 && kScreenPos.z < 150)
        {
			_show(true);

            if (!gameObject.activeSelf)
                gameObject.SetActive(true);

            Vector3 kPos = gameObject.transform.position;
            kPos.x = kScreenPos.x;
            kPos.y = kScreenPos.y;
            // Writes the centered pixel x and y into localPosition and keeps z from the current
            // world position.
            gameObject.transform.localPosition = kPos;

        }
        else
        {
            _show(false);
        }
    }

    public void ShowSkillTargetFlag(bool bShow, COLOR eClr)
    {
        if (!m_bInit)
            return;

        m_kSkillTargetFlag.gameObject.SetActive(bShow);
        if (bShow)
        {
            // Any color other than RED picks the green sprite, so YELLOW also shows green.
            m_kSkillTargetFlag.spriteName = (COLOR.RED == eClr ? "red" : "green");
        }
    }
	
	/// <summary>
	/// Only the renderers cached in Start are affected; anything parented to the bar later is not.
	/// </summary>
	private void _show(bool bShow)
    {
        foreach (var render in m_kRenderers)
            render.enabled = bShow;
    }

	/// <summary>
	/// Loads an effect the first time a path is seen, places it at m_kFxPos and m_kFxScale relative
	/// to the bar, records its world offset and then unparents it; later calls with the same path
	/// only reactivate the cached instance.
	/// </summary>
	public void PlaySpecialFx(string fx)
    {
        if (!m_bInit)
        {
            return;
        }

		GameObject tempFx = null;
		if (!m_kFxs.TryGetValue(fx, out tempFx))
		{
			GameObject fxObj = null;
			fxObj = ResourceMgr.LoadResources(fx);
			
			UIManager.AddChild(gameObject, fxObj);
			fxObj.transform.localPosition = m_kFxPos;
			m_kFxLocalPos = (Vector3)(fxObj.transform.position - this.transform.position);
			fxObj.transform.localScale = m_kFxScale;
			
			// Unparenting after the offset is taken keeps the world position just set, and from
			// here on Update alone moves the effect.
			fxObj.transform.parent = null;
			tempFx = fxObj;
			
			m_kFxs.Add(fx, fxObj);
		}
		
        tempFx.SetActive(true);
	}

	/// <summary>
	/// Owns ten pooled label copies and a set of last-seen dirty counters; its Update compares
	/// those counters with the warrior's data and pops a label for each new damage, cure, force,
	/// intelligence or Chidun event.
	/// </summary>
	public class DamageNumLogic
    {
        public enum AnimType
        {
            AT_DAMAGE_NORMAL = 0,
            AT_DAMAGE_SPECIAL = 1,
            AT_DAMAGE_SKILL = 2,
            AT_CURE_SKILL = 3,
            AT_COUNT = 4,
        }

        public AnimationClip[] m_kAnimClips = new AnimationClip[(int)AnimType.AT_COUNT];
        public AnimationClip m_kAnimClipCure;
        public AnimationClip m_kAnimClipStrengthen;
        public AnimationClip m_kAnimClipWeaken;
        public UIAtlasTypography[] m_kDmgLabels = new UIAtlasTypography[ms_MaxDamageLabelCount];
        private GameObject[] m_kDmgLabelObjs = new GameObject[ms_MaxDamageLabelCount];

        public const int ms_MaxDamageLabelCount = 10;
        private int m_nFreeLabelIndex = 0;

        private Warrior m_kWarrior;

        /// <summary>
        /// Last nDirty seen for each effect type, one map for entries with bOnce set and one for
        /// the rest; an entry is shown only when its counter differs.
        /// </summary>
        private Dictionary<ESkillUIEffectType, int> m_SingleDamageDirtyFlag = new Dictionary<ESkillUIEffectType, int>();
        private Dictionary<ESkillUIEffectType, int> m_MultiDamageDirtyFlag = new Dictionary<ESkillUIEffectType, int>();

        /// <summary>
        /// Same scheme for cures, but with one counter for all once entries and one for all
        /// repeated entries, not one per type.
        /// </summary>
        private int m_SingleCureDirtyFlag = 0;
        private int m_MultiCureDirtyFlag = 0;

        /// <summary>
        /// Counts the force and intelligence labels shown during the current Update; while it is
        /// nonzero, later labels with default placement are raised by m_fBuffInterval.
        /// </summary>
        private int m_nBuffNum = 0;

        private int m_nForceChangeDirtyFlag = 0;
        private int m_nIntelligenceChangeDirtyFlag = 0;

        private int[] m_arrCureDirtyFlag = new int[2];
        private float m_fBuffInterval = 50f;

        private const int ms_maxInitPos = 5;
        private int m_nCurPosIndex = 0;    // 当前滚动数字位置
        private Vector3[] m_kSpecialAttackInitPos = new Vector3[ms_maxInitPos]; // 滚动数字位置队列

        /// <summary>
        /// Clones the template first, so kLabelItem must have a parent and is destroyed afterwards;
        /// both damage dirty maps are seeded with 0 for every enum value, SUI_Count included.
        /// </summary>
        public DamageNumLogic(GameObject kLabelItem, Warrior kw)
        {
            _cloneItems(kLabelItem);
            m_kWarrior = kw;

            foreach (ESkillUIEffectType suiEType in System.Enum.GetValues(typeof(ESkillUIEffectType)))
            {
                m_SingleDamageDirtyFlag.Add(suiEType, 0);
                m_MultiDamageDirtyFlag.Add(suiEType, 0);
            }

            _initPos();
        }

        private void _initPos()
        {
            m_kSpecialAttackInitPos[0] = new Vector3(0f, 0f, 0f);
            m_kSpecialAttackInitPos[1] = new Vector3(-16, 0f, 0f);
            m_kSpecialAttackInitPos[2] = new Vector3(16f, 0f, 0f);
            m_kSpecialAttackInitPos[3] = new Vector3(-16f, 12f, 0f);
            m_kSpecialAttackInitPos[4] = new Vector3(16f, 12f, 0f);
        }

        private Vector3 _getSpecialAttackPos()
        {
            // Advances before reading, so successive calls cycle through slots 1, 2, 3, 4, 0, 1,
            // and slot 0 comes up fifth.
            ++m_nCurPosIndex;
            m_nCurPosIndex = m_nCurPosIndex % ms_maxInitPos;

            return m_kSpecialAttackInitPos[m_nCurPosIndex];
        }

        public void Pause()
        {
        }

        public void Resume()
        {
            // Replays the animations on all ten label objects, active or not.
            foreach (var kLabelItem in m_kDmgLabelObjs)
            {
                ResourceMgr.ReplayAnimation(kLabelItem);
            }
        }

        public void Update()
        {
            if (m_kWarrior == null)
            {
                return;
            }

            // The order decides stacking: damage and cure labels come before force and
            // intelligence, and Chidun comes last, so it is raised if a buff label appeared this
            // frame.
            _updateDamage(m_kWarrior);
            _updateSkillCure(m_kWarrior);
            _updateForceChage(m_kWarrior);
            _updateIntelligenceChange(m_kWarrior);

            {
                WarriorData kData = m_kWarrior.GetData();
                if (kData.m_bChidun)
                {
                    _showChidun();
                    // Clearing the flag after showing means each setting of it yields one label.
                    kData.m_bChidun = false;
                }
            }


            // Resetting here limits the buff offset to labels created within a single Update.
            if (m_nBuffNum != 0)
            {
                m_nBuffNum = 0;
            }

        }

        /// <summary>
        /// Hands out labels round-robin over the ten copies, so an eleventh label in flight reuses
        /// the oldest: index 9 returns label 9 and the next call gets label 0. Example: when force
        /// and intelligence change together, the force label sits at y 0 and the intelligence label
        /// at y 50.
        /// </summary>
        private UIAtlasTypography _getFreeLabel(bool bNeedChangePos)
        {
            int nLabel = m_nFreeLabelIndex;
            ++m_nFreeLabelIndex;
            m_nFreeLabelIndex = m_nFreeLabelIndex % ms_MaxDamageLabelCount;

            UIAtlasTypography kFreeLabel = m_kDmgLabels[nLabel];

            if (bNeedChangePos)
            {
                m_kDmgLabelObjs[nLabel].transform.localPosition = _getSpecialAttackPos();
            }
            else
            {
                if (m_nBuffNum != 0)
                {
                    // only for buff num
                    m_kDmgLabelObjs[nLabel].transform.localPosition = new Vector3(0f, m_fBuffInterval, 0f);
                }
                else
                {
                    m_kDmgLabelObjs[nLabel].transform.localPosition = Vector3.zero;
                }
            }
            m_kDmgLabelObjs[nLabel].SetActive(true);

            if (!kFreeLabel.gameObject.activeSelf)
            {
                kFreeLabel.gameObject.SetActive(true);
            }
            return kFreeLabel;
        }

        /// <summary>
        /// Each copy is added under the template's parent, hidden and given unit scale; the
        /// template is destroyed once all ten copies exist.
        /// </summary>
        private void _cloneItems(GameObject kLabelItemObj)
        {
            for (int i = 0; i < ms_MaxDamageLabelCount; ++i)
            {
                GameObject kLabelItem = NGUITools.AddChild(kLabelItemObj.transform.parent.gameObject, kLabelItemObj);
                m_kDmgLabelObjs[i] = kLabelItem;
                m_kDmgLabels[i] = kLabelItem.GetComponentInChildren<UIAtlasTypography>();
                m_kDmgLabelObjs[i].SetActive(false);
                kLabelItem.transform.localScale = new Vector3(1, 1, 1);
            }

            Object.Destroy(kLabelItemObj);
        }

        /// <summary>
        /// For each effect type, sums every nonzero damage entry whose dirty counter moved and
        /// zeros the consumed amounts, then shows one label per type that had any. The four-element
        /// arrays are indexed by the type's integer value.
        /// </summary>
        private void _updateDamage(Warrior kW)
        {
            bool[] bIsNeedToShow = new bool[4]{ false, false, false, false };
            float[] accGets = new float[4] { 0f, 0f, 0f, 0f };

            if (kW == null)
            {
                return;
            }
            WarriorData kData = kW.GetData();

            foreach (ESkillUIEffectType eT in System.Enum.GetValues(typeof(ESkillUIEffectType)))
            {
                if (eT == ESkillUIEffectType.SUI_Count)
                {
                    continue;
                }

                // Entries of one type share a counter, so once the first entry updates it, a
                // second entry with the same nDirty is not counted in this pass.
                foreach (WarriorData.DamageData kDmgData in kData.m_DamageData[eT])
                {
                    if (Mathf.Approximately(kDmgData.fDamage, 0))
                    {
                        continue;
                    }

                    bool bForceDmg = false;
                    {
                        if (kDmgData.bOnce)
                        {
                            if (kDmgData.nDirty != m_SingleDamageDirtyFlag[kDmgData.eType])
                            {
                                bForceDmg = true;
                                m_SingleDamageDirtyFlag[kDmgData.eType] = kDmgData.nDirty;
                            }
                        }
                        else
                        {
                            if (kDmgData.nDirty != m_MultiDamageDirtyFlag[kDmgData.eType])
                            {
                                bForceDmg = true;
                                m_MultiDamageDirtyFlag[kDmgData.eType] = kDmgData.nDirty;
                            }
                        }
                    }
                    
                    if (bForceDmg)
                    {
                        accGets[(int)eT] += kDmgData.fDamage;
                        // Zeroing marks the amount as consumed, so the same entry adds nothing if
                        // it shows up again.
                        kDmgData.fDamage = 0f;
                        bIsNeedToShow[(int)eT] = true;
                    }
                }
            }

            for (int i = 0; i < accGets.Length; ++i)
            {
                if (i == (int)ESkillUIEffectType.SUI_NoramlAttack)
                {
                    // Normal-attack totals are scaled by a random factor unless BeConnectLan is
                    // set, so 200 becomes a value from 200 to 220.
                    if (!SYSServerSystem.Instance().BeConnectLan)
                    {
                        //真实攻击力=伤害公式伤害值*random(1-1.1).
                        accGets[i] *= Random.Range(1.0f, 1.1f);
                    }
                }

                if (bIsNeedToShow[i])
                {
                    // The crit flag turns the normal-attack label into a yellow Crit label and is
                    // then cleared; other types ignore it.
                    if (kData.m_bCritDamage && (i == (int)ESkillUIEffectType.SUI_NoramlAttack))
                    {
                        _showCritDmg(Mathf.RoundToInt(accGets[i]));
                        kData.m_bCritDamage = false;
                    }
                    else
                    {
                        _showDmg((ESkillUIEffectType)i, Mathf.RoundToInt(accGets[i]), false);
                    }
                }
            }
        }

        /// <summary>
        /// SUI_Other uses the AT_CURE_SKILL slot, and any other unlisted type falls back to the
        /// normal slot.
        /// </summary>
        private int _getAnimType(ESkillUIEffectType eType)
        {
            if (eType == ESkillUIEffectType.SUI_NoramlAttack)
            {
                return (int)AnimType.AT_DAMAGE_NORMAL;
            }
            else if (eType == ESkillUIEffectType.SUI_SpecialAttack)
            {
                return (int)AnimType.AT_DAMAGE_SPECIAL;
            }
            else if (eType == ESkillUIEffectType.SUI_Skill)
            {
                return (int)AnimType.AT_DAMAGE_SKILL;
            }
            else if (eType == ESkillUIEffectType.SUI_Other)
            {
                return (int)AnimType.AT_CURE_SKILL;
            }

            return (int)AnimType.AT_DAMAGE_NORMAL;
        }

        /// <summary>
        /// Registers the clip under its own name, makes it the default clip and restarts it through
        /// ResourceMgr.ReplayAnimation.
        /// </summary>
        private void _playAnim(UILabel kLabel, AnimationClip kClip)
        {
            kLabel.animation.AddClip(kClip, kClip.name);
            kLabel.animation.clip = kClip;
            ResourceMgr.ReplayAnimation(kLabel.gameObject);
        }

        private void _playAnim(UIAtlasTypography kLabel, AnimationClip kClip)
        {
            kLabel.animation.AddClip(kClip, kClip.name);
            kLabel.animation.clip = kClip;
            ResourceMgr.ReplayAnimation(kLabel.gameObject);
        }

        private void _showChidun()
        {
            UIAtlasTypography kLabel = _getFreeLabel(false);
            List<string> NumSpriteNames = new List<string>();
            NumSpriteNames.Add("Parry");
            
            kLabel.Show(NumSpriteNames, 0f, true);       //显示数字
            _playAnim(kLabel, m_kAnimClipCure);
            _setColor(kLabel, Color.white);
        }

        /// <summary>
        /// Builds the sprite list from a Crit prefix followed by one Num sprite per digit, so 157
        /// gives Crit, Num1, Num5, Num7.
        /// </summary>
        private void _showCritDmg(int nDamage)
        {
            UIAtlasTypography kLabel = _getFreeLabel(false);
            List<string> NumSpriteNames = new List<string>();
            NumSpriteNames.Add("Crit");
            foreach (var i in nDamage.ToString())
            {
                NumSpriteNames.Add("Num" + i);
            }
            kLabel.Show(NumSpriteNames, 0f, true);       //显示数字

            int nAnimType = _getAnimType(ESkillUIEffectType.SUI_NoramlAttack);
            _playAnim(kLabel, m_kAnimClips[nAnimType]);
            _setColor(kLabel, Color.yellow);
        }

        /// <summary>
        /// bSpecialDmg selects a cycling special slot instead of the default position; _setDmgColor
        /// picks the color from the type and the side.
        /// </summary>
        private void _showDmg(ESkillUIEffectType eType, int nDamage, bool bSpecialDmg)
        {
            UIAtlasTypography kLabel = _getFreeLabel(bSpecialDmg);
            List<string> NumSpriteNames = new List<string>();
            foreach (var i in nDamage.ToString())
            {
                NumSpriteNames.Add("Num" + i);
            }
            kLabel.Show(NumSpriteNames,0f,true);       //显示数字

            int nAnimType = _getAnimType(eType);
            _playAnim(kLabel, m_kAnimClips[nAnimType]);
            _setDmgColor(eType, kLabel);
        }

        private void _showCure(int nCure)
        {
            UIAtlasTypography kLabel = _getFreeLabel(false);

            List<string> NumSpriteNames = new List<string>();
            foreach (var i in nCure.ToString())
            {
                NumSpriteNames.Add("Num" + i);
            }

            kLabel.Show(NumSpriteNames,0,true);       //显示数字
            _playAnim(kLabel, m_kAnimClipCure);
            _setColor(kLabel, Color.green);
        }

        /// <summary>
        /// A drop gets Sub, the weaken clip and its tint; anything else gets Add, the strengthen
        /// clip and its tint, so a change of 12 yields Force, Add, Num1, Num2. m_nBuffNum is bumped
        /// after the label is placed, so only later labels in this frame are raised.
        /// </summary>
        private void _showForceChange(int nChange)
        {
            UIAtlasTypography kLabel = _getFreeLabel(false);

            List<string> NumSpriteNames = new List<string>();
            Color kC;
            AnimationClip kAnimClip;
            if (nChange < 0)
            {
                NumSpriteNames.Add("Force");
                NumSpriteNames.Add("Sub");
                kC = new Color(103 / 255.0f, 1 / 255.0f, 103 / 255.0f, 1f);
                kAnimClip = m_kAnimClipWeaken;
            }
            else
            {
                NumSpriteNames.Add("Force");
                NumSpriteNames.Add("Add");
                kC = new Color(255 / 255.0f, 153 / 255.0f, 1 / 255.0f, 1f);
                kAnimClip = m_kAnimClipStrengthen;
            }

            foreach (var i in nChange.ToString())
            {
                NumSpriteNames.Add("Num" + i);
            }

            kLabel.Show(NumSpriteNames,0,true);       //显示数字
            _playAnim(kLabel, kAnimClip);
            _setColor(kLabel, kC);

            ++m_nBuffNum;
        }

        /// <summary>
        /// Uses the same layout as _showForceChange with an Intelligence prefix, and also bumps
        /// m_nBuffNum.
        /// </summary>
        private void _showIntelligenceChange(int nChange)
        {
            UIAtlasTypography kLabel = _getFreeLabel(false);

            List<string> NumSpriteNames = new List<string>();
            Color kC;
            AnimationClip kAnimClip;
            if (nChange < 0)
            {
                NumSpriteNames.Add("Intelligence");
                NumSpriteNames.Add("Sub");
                kC = new Color(103 / 255.0f, 1 / 255.0f, 103 / 255.0f, 1f);
                kAnimClip = m_kAnimClipWeaken;
            }
            else
            {
                NumSpriteNames.Add("Intelligence");
                NumSpriteNames.Add("Add");
                kC = new Color(255 / 255.0f, 153 / 255.0f, 1 / 255.0f, 1f);
                kAnimClip = m_kAnimClipStrengthen;
            }

            foreach (var i in nChange.ToString())
            {
                NumSpriteNames.Add("Num" + i);
            }

            kLabel.Show(NumSpriteNames, 0, true);       //显示数字
            _playAnim(kLabel, kAnimClip);
            _setColor(kLabel, kC);

            ++m_nBuffNum;
        }

        private void _setDmgColor(ESkillUIEffectType eT, UILabel kLabel)
        {
            Color kC = Color.white;
            if (eT == ESkillUIEffectType.SUI_NoramlAttack)
            {
                if (m_kWarrior.GetSide() == (int)WarriorData.SIDE.ENEMY)
                {
                    kC = Color.red;
                }
                else
                {
                    kC = Color.white;
                }
            }
            else
            {
                kC = Color.yellow;
            }

            _setColor(kLabel, kC);
        }

        /// <summary>
        /// Normal attacks are red on the enemy side and white otherwise; every other type is
        /// yellow.
        /// </summary>
        private void _setDmgColor(ESkillUIEffectType eT, UIAtlasTypography kLabel)
        {
            Color kC = Color.white;
            if (eT == ESkillUIEffectType.SUI_NoramlAttack)
            {
                if (m_kWarrior.GetSide() == (int)WarriorData.SIDE.ENEMY)
                {
                    kC = Color.red;
                }
                else
                {
                    kC = Color.white;
                }
            }
            else
            {
                kC = Color.yellow;
            }

            kLabel.SetColor(kC);
        }

        /// <summary>
        /// Colors the label through an NGUIColorWrapper found in its children; if none exists, it
        /// logs an error and leaves the color unchanged.
        /// </summary>
        private void _setColor(UILabel kLabel, Color clr)
        {
            NGUIColorWrapper kColorWrapper = kLabel.GetComponentInChildren<NGUIColorWrapper>();
            if (kColorWrapper == null)
            {
                Debug.LogError("cant find NGUIColorWrapper");
                return;
            }

            kColorWrapper.SetColor(clr);
        }

        private void _setColor(UIAtlasTypography kLabel, Color clr)
        {
            kLabel.SetColor(clr);
        }

        /// <summary>
        /// Skips when m_CureData is null; an entry shows a cure label whenever its counter differs
        /// from the shared once or repeated counter, and that entry's amount is then zeroed.
        /// </summary>
        private void _updateSkillCure(Warrior kW)
        {
            WarriorData kData = kW.GetData();
            if (kData.m_CureData != null)
            {
                foreach (WarriorData.CureData kCureData in kData.m_CureData)
                {
                    if (kCureData.bOnce)
                    {
                        if (kCureData.nDirty != m_SingleCureDirtyFlag)
                        {
                            _showCure(Mathf.RoundToInt(kCureData.fCure));
                            kCureData.fCure = 0f;
                            m_SingleCureDirtyFlag = kCureData.nDirty;
                        }
                    }
                    else
                    {
                        if (kCureData.nDirty != m_MultiCureDirtyFlag)
                        {
                            _showCure(Mathf.RoundToInt(kCureData.fCure));
                            kCureData.fCure = 0f;
                            m_MultiCureDirtyFlag = kCureData.nDirty;
                        }
                    }
                }
            }
        }

        private void _updateForceChage(Warrior kW)
        {
            WarriorData kData = kW.GetData();
            bool IsPause = Game.Instance().GetBattlefield().m_bFightingIsPausing;

            // While the fight is paused the counter is not copied, so the change still shows once
            // the pause ends, using m_fForceChange as it is at that point.
            if (kData.m_nForceChangeDirtyFlag != m_nForceChangeDirtyFlag && !IsPause)
            {
                _showForceChange(Mathf.RoundToInt(kData.m_fForceChange));
                m_nForceChangeDirtyFlag = kData.m_nForceChangeDirtyFlag;
            }
        }

        private void _updateIntelligenceChange(Warrior kW)
        {
            WarriorData kData = kW.GetData();
            bool IsPause = Game.Instance().GetBattlefield().m_bFightingIsPausing;
            // Follows the same pause rule as _updateForceChage, here for m_fIntelligenceChange.
            if (m_nIntelligenceChangeDirtyFlag != kData.m_nIntelligenceChangeDirtyFlag && !IsPause)
            {
                _showIntelligenceChange(Mathf.RoundToInt(kData.m_fIntelligenceChange));
                m_nIntelligenceChangeDirtyFlag = kData.m_nIntelligenceChangeDirtyFlag;
            }
        }

        /// <summary>
        /// Groups raw damage types into the display effect types; any damage type not listed maps
        /// to SUI_Other.
        /// </summary>
        private ESkillUIEffectType GetDamageNumShowType(EDamageType eType)
        {
            EDamageType eDT = eType;
            switch (eDT)
            {
                case EDamageType.DT_Hand2Hand:
                case EDamageType.DT_Sheji:
                    return ESkillUIEffectType.SUI_NoramlAttack;
                case EDamageType.DT_Tuji:
                case EDamageType.DT_Yingji:
                case EDamageType.DT_Qiangjian:
                case EDamageType.DT_Guanchuansheji:
                case EDamageType.DT_Zhanpo:
                case EDamageType.DT_Jianluan:
                case EDamageType.DT_Chongfeng:
                    return ESkillUIEffectType.SUI_SpecialAttack;
                case EDamageType.DT_Skill:
                case EDamageType.DT_Fire:
                case EDamageType.DT_Lighting:
                case EDamageType.DT_Ice:
                case EDamageType.DT_Poison:
                case EDamageType.DT_ForceSkill:
                    return ESkillUIEffectType.SUI_Skill;
                default:
                    return ESkillUIEffectType.SUI_Other;
            }
        }
    }
}
