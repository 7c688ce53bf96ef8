/*
 * Holds one warrior's battle stats, with per-effect damage and cure records that skill UI code
 * reads and updates. The constructor builds two records per effect type and two cure records, one
 * each with the once flag true and false. GetDamageData and GetCureData select a record by that
 * flag.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class WarriorData
{

	/// <summary>
	/// Field initializers run first, so the collections filled below already exist.
	/// </summary>
	public WarriorData()
	{
        m_fHPInit = -1.0f;
        m_fHP = 5.0f;
        m_nAdvLevel = 0;
        m_nLevel = 0;

        // Each value of ESkillUIEffectType becomes a key, so GetDamageData finds any defined
        // value.
        System.Array myJan = System.Enum.GetValues(typeof(ESkillUIEffectType));
     foreach (ESkillUIEffectType jan in myJan)
     {
         List<DamageData> list1 = new List<DamageData>();
         list1.Add(new DamageData(jan, true));
         list1.Add(new DamageData(jan, false));
         m_DamageData.Add(jan,list1);
     }

	 // The bound of 5 matches the length of m_bSelfState.
	 for(int i=0;i<5;i++)
	{
		m_bSelfState[i]=false;
	}

     m_CureData.Add(new CureData(true));
     m_CureData.Add(new CureData(false));


    }

    public float m_fHPInit { get; set; }
    public float m_fHP { get; set; }
    public float m_fForce { get; set; }
	public float m_fIntel { get; set; }
    public float m_fSpeed { get; set; }
	public EMiliType m_eMiliType { get; set; }
	public int m_nZhanfa { get; set; }
	public string m_strName { get; set; }
	public string m_strBigIcon { get; set; }
	public int m_nSkillId { get; set; }
    public int m_nAdvLevel { get; set; }
    public int m_nLevel { get; set; }

    
    public int m_nLifeRound;
    public float m_fForceChange;
    public int m_nForceChangeDirtyFlag;
    public float m_fIntelligenceChange;
    public int m_nIntelligenceChangeDirtyFlag;

    public bool m_bCritDamage;
    public bool m_bChidun;
	
	public bool[] m_bSelfState=new bool[5];

    public Dictionary<ESkillUIEffectType, List<DamageData>> m_DamageData = new Dictionary<ESkillUIEffectType, List<DamageData>>();
    /// <summary>
    /// The dictionary indexer throws for a key with no entry. It returns null only if neither
    /// record has the requested flag.
    /// </summary>
    public DamageData GetDamageData(ESkillUIEffectType uiType, bool bOnce)
    {
        foreach (DamageData data1 in m_DamageData[uiType])
        {
            if (data1.bOnce == bOnce) return data1;
        }
        return null;
    }

    public List<CureData> m_CureData=new List<CureData>();
    public CureData GetCureData(bool bOnce)
    {
        foreach(CureData data1 in m_CureData)
        {
            if (data1.bOnce == bOnce) return data1;
        }
        return null;
    }

    public class DamageData
    {
        public ESkillUIEffectType eType;
        public bool bOnce;
        public float fDamage;
        public int nStartFrame;
        public int nDirty;

        public DamageData(ESkillUIEffectType type,bool once)
        {
            eType = type;
            bOnce = once;
            fDamage = 0.0f;
            nDirty = 0;
            // Damage records start at frame -1, while cure records start at frame 0.
            nStartFrame = -1;
        }
        
    }

    public class CureData
    {
        public bool bOnce;
        public float fCure;
        public int nStartFrame;
        public int nDirty;

        public CureData(bool once)
        {
            bOnce = once;
            fCure = 0;
            nDirty = 0;
            nStartFrame = 0;
        }
    }
	
}
