/*
 * Tracks timed buffs per warrior and shows one pooled visual effect per warrior for the most
 * recently added buff that is still running. Buffs are added by warrior id and counted on each
 * battle-frame message. UpdateRound ticks and drops expired buffs, then swaps the warrior's effect
 * when the last remaining buff's effect type differs from the one shown. Effect objects are kept
 * per type in m_kFxPool and marked in use rather than destroyed. Update moves each shown effect to
 * its warrior's commander every frame. m_kWarriorsSkillBuffState and m_kWarriorsFxState are kept
 * with the same keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillBuffFxManager : MonoBehaviour
{
	enum SKILLBUFFFX
	{	
		SBF_NONE,
		SBF_STRENGTHEN,
		SBF_WEAKEN,
		SBF_FIRE,
		SBF_POISON,
		SBF_HOT,
		SBF_COUNT,
	}
	
	private class SkillBuffState
	{
		public readonly SKILLBUFFFX m_eType;
		public readonly int m_nSkillID;
		public readonly int m_nSkillIndex;
		
		private int m_nLifeRound;
		private int m_nLifeRoundTick;
		
		/// <summary>
		/// The buff's effect type is looked up in m_kSkillTextToFx by the integer value of the
		/// skill text.
		/// </summary>
		public SkillBuffState(int nLifeRound, SKILLTEXT eType, int skillID, int skillIndex)
		{
			m_nLifeRound = nLifeRound;
			m_eType = m_kSkillTextToFx[(int)eType];
			m_nSkillID = skillID;
			m_nSkillIndex = skillIndex;
		}
		
		public void Update()
		{
			m_nLifeRoundTick ++;
		}
		
		public void AddLifeRound(int round)
		{
			m_nLifeRound += round;
		}
		
		public int GetRoundTick()
		{
			return m_nLifeRoundTick;
		}
		
		/// <summary>
		/// True only once the tick count passes the life. With nLifeRound 2, the buff survives its
		/// first and second ticks and is removed on the third.
		/// </summary>
		public bool Finished()
		{
			return m_nLifeRoundTick > m_nLifeRound;
		}
		
		public int GetLeftTick() {
			return m_nLifeRound - m_nLifeRoundTick;
		}
	};
	
	private class FxState
	{
		public GameObject m_kFx;
		public readonly SKILLBUFFFX m_eType;
		/// <summary>
		/// Marks the pooled effect as taken by a warrior. It is cleared when the warrior drops the
		/// effect.
		/// </summary>
		public bool		  m_bInUse;
		
		public FxState(SKILLBUFFFX type)
		{
			m_eType = type;
		}
	};
	
	private Dictionary<int, List<SkillBuffState>> m_kWarriorsSkillBuffState = new Dictionary<int, List<SkillBuffState>>();
	private Dictionary<int, FxState> m_kWarriorsFxState = new Dictionary<int, FxState>();
	private Dictionary<SKILLBUFFFX, List<FxState>> m_kFxPool = new Dictionary<SKILLBUFFFX, List<FxState>>();
	
	/// <summary>
	/// Indexed by the integer value of SKILLTEXT. Entries mapped to SBF_NONE show no effect.
	/// </summary>
	private static SKILLBUFFFX[] m_kSkillTextToFx = {
		SKILLBUFFFX.SBF_NONE,
		SKILLBUFFFX.SBF_STRENGTHEN,
		SKILLBUFFFX.SBF_WEAKEN,
		SKILLBUFFFX.SBF_HOT,
		SKILLBUFFFX.SBF_FIRE,
		SKILLBUFFFX.SBF_NONE,
		SKILLBUFFFX.SBF_STRENGTHEN,
		SKILLBUFFFX.SBF_STRENGTHEN,
		
		SKILLBUFFFX.SBF_POISON,
		SKILLBUFFFX.SBF_NONE,
		SKILLBUFFFX.SBF_NONE,
		SKILLBUFFFX.SBF_NONE,

		SKILLBUFFFX.SBF_NONE,
		SKILLBUFFFX.SBF_NONE,
		SKILLBUFFFX.SBF_NONE,
		SKILLBUFFFX.SBF_NONE,
		SKILLBUFFFX.SBF_NONE,
	};
	
	/// <summary>
	/// Prefab path per SKILLBUFFFX value. SBF_HOT, the sixth entry, uses the cure prefab, and the
	/// null for SBF_NONE means no effect is ever loaded for it.
	/// </summary>
	private static string[] m_kSkillBuffFxNames = 
	{
		null,
		"Battlefield/skillfxStrengthenState_Prefab",
		"Battlefield/skillfxWeakenState_Prefab",
		"Battlefield/skillfxFireState_Prefab",
		"Battlefield/skillfxPoisonState_Prefab",
		"Battlefield/skillfxCureState_Prefab",
	};
	
	public SkillBuffFxManager()
	{
		// Registration happens when the component object is constructed, and OnDestroy removes it.
		MessageHelper.AddListener<int>( MessageName.MN_BattleFrameChanged, new MessageHandler<int>( OnMSGBattleFrameChanged ) );
	}
	
	public void OnDestroy()
	{
		MessageHelper.RemoveListener<int>( MessageName.MN_BattleFrameChanged, new MessageHandler<int>( OnMSGBattleFrameChanged ) );
		
		// Destroys every pooled object, in use or not, before the tables are emptied.
		foreach( KeyValuePair<SKILLBUFFFX, List<FxState>> kPair in m_kFxPool )
		{
			foreach( FxState kFxState in kPair.Value )
			{
				Object.Destroy(kFxState.m_kFx);
				kFxState.m_kFx = null;
			}
		}
		m_kFxPool.Clear();
		m_kWarriorsFxState.Clear();
		m_kWarriorsSkillBuffState.Clear();
	}
	
	/// <summary>
	/// Returns the first idle pooled effect of this type, or loads a new one and keeps it inactive
	/// until UpdateRound shows it. For a type with no prefab name it returns null and adds nothing.
	/// </summary>
	private FxState getAvailableSkillBuff( SKILLBUFFFX fxType )
	{
		if( !m_kFxPool.ContainsKey( fxType ) )
		{
			m_kFxPool.Add( fxType, new List<FxState>() );
		}
		
		List<FxState> kFxStateContainer = m_kFxPool[fxType];
		
		for( int i = 0; i < kFxStateContainer.Count; i ++ )
		{
			if( !kFxStateContainer[i].m_bInUse )
			{	
				kFxStateContainer[i].m_bInUse = true;
				return kFxStateContainer[i];
			}
		}

		FxState kState = null;
		if( m_kSkillBuffFxNames[(int)fxType] != null )
		{
			kState = new FxState(fxType);		
			kState.m_kFx = ResourceMgr.LoadResources(m_kSkillBuffFxNames[(int)fxType]);
			kState.m_kFx.SetActive(false);
			kState.m_bInUse = true;
			kFxStateContainer.Add(kState);
		}
		
		return kState;		
		
	}
	
	public void AddWarriorSkillBuff(int nWarriorId, int nLifeRound, SKILLTEXT eType, int skillID, int skillIndex)
	{
		if( !m_kWarriorsSkillBuffState.ContainsKey(nWarriorId) )
		{
			m_kWarriorsSkillBuffState.Add(nWarriorId, new List<SkillBuffState>());
			// A null effect entry is added with the first buff, so UpdateRound can index
			// m_kWarriorsFxState by every key of the buff table.
			m_kWarriorsFxState.Add(nWarriorId, null);			
		}
		
		System.Diagnostics.Debug.Assert(m_kWarriorsSkillBuffState.ContainsKey(nWarriorId));
		
		m_kWarriorsSkillBuffState[nWarriorId].Add(new SkillBuffState(nLifeRound, eType, skillID, skillIndex));
		
	}
	
	public void RemoveWarriorSkillBuff( int nWarriorId )
	{
		// Drops all buffs of the warrior and hands its effect back to the pool hidden. An unknown
		// id changes nothing.
		m_kWarriorsSkillBuffState.Remove(nWarriorId);
		
		if( m_kWarriorsFxState.ContainsKey(nWarriorId) )
		{
			if(m_kWarriorsFxState[nWarriorId] != null )
			{
				m_kWarriorsFxState[nWarriorId].m_bInUse = false;
				m_kWarriorsFxState[nWarriorId].m_kFx.SetActive(false);
			}
			
			m_kWarriorsFxState.Remove(nWarriorId);
		}
	}
	
	private void UpdateRound()
	{
		foreach(KeyValuePair<int, List<SkillBuffState>> kPair in m_kWarriorsSkillBuffState)
		{
			// Ticks every buff before removing finished ones, so each buff is checked against its
			// life after the increment.
			kPair.Value.ForEach((SkillBuffState kBuff)=>{kBuff.Update();});			
			kPair.Value.RemoveAll((SkillBuffState kBuff)=>{return kBuff.Finished();});
			
			// The last buff in the list, the most recently added one still alive, decides which
			// effect to show.
			SkillBuffState kCurBuff = kPair.Value.Count <= 0 ? null: kPair.Value[kPair.Value.Count-1];
			FxState kFxState = m_kWarriorsFxState[kPair.Key];
			
			if(kFxState != null)
			{
				// The current effect is hidden and returned to the pool before any new one is
				// taken, so the same object can come straight back.
				if( kCurBuff == null || kFxState.m_eType != kCurBuff.m_eType)
				{
					kFxState.m_kFx.SetActive(false);
					kFxState.m_bInUse = false;					
				}	
			}
				
			if(kCurBuff == null)
			{
				kFxState = null;
				m_kWarriorsFxState[kPair.Key] = kFxState;
			}
			else if( kFxState == null || kFxState.m_eType != kCurBuff.m_eType )
			{
				// This is null when the buff's type has no prefab, which leaves the warrior with
				// no effect.
				kFxState = getAvailableSkillBuff(kCurBuff.m_eType);
				m_kWarriorsFxState[kPair.Key] = kFxState;
			}
					
			// A newly taken effect is inactive, so it is switched on here.
			if(kFxState != null && !kFxState.m_kFx.activeSelf && kCurBuff.GetRoundTick() >= 1)
			{
				kFxState.m_kFx.SetActive(true);
			}			
		}		
	}
	
	public void Update()
	{
		foreach( KeyValuePair<int, FxState> kPair in m_kWarriorsFxState )
		{
			Warrior kWarrior = Game.Instance().GetBattlefield().GetWarriors().GetWarriorByGlobalID(kPair.Key);
			if( kPair.Value != null )
			{
				// Runs every frame, so the effect follows the commander between battle frames.
				kPair.Value.m_kFx.transform.position = kWarrior.GetCommander().GetPos();
			}
		}
	}
	
	
	private void OnMSGBattleFrameChanged(int nCurFrame)
	{
		UpdateRound();
	}
	
	public string GetWarrirorsBuffStateDebug()
	{
		// Builds one line per warrior with its id and, for each buff, the skill name and the ticks
		// left, using bracketed colour tags. It returns an empty string when no warrior has a
		// buff.
		string strRet = "[FF0000]Buffs:[-]\n";
		string buffDesc = string.Empty;
		Dictionary<int,string> all = new Dictionary<int, string>();
		
		foreach(KeyValuePair<int, List<SkillBuffState>> kPair in m_kWarriorsSkillBuffState)
		{
			buffDesc = "ID:[00FF00]" + kPair.Key.ToString() + "[-]:";
			bool noState = true;
			foreach( SkillBuffState skillBuff in kPair.Value )
			{
				CSVSkill.Item kSkillItem = CSVSkill.Instance().GetItem(skillBuff.m_nSkillID);
				if( kSkillItem != null ) 
					buffDesc += "[" + kSkillItem.strName + " [00FF00]" + skillBuff.GetLeftTick() + "[-]] ";
				// This is set even when the skill item is not found, so such a warrior still gets
				// a line.
				noState = false;
			}
			
			if(!noState)
				all.Add(kPair.Key,buffDesc);
		}
		
		if(all.Count == 0)
			return string.Empty;
		
		foreach(KeyValuePair<int,string> l in all)
		{
			strRet += l.Key + ":" + l.Value + "\n";
		}
		
		return strRet;
	}
};
