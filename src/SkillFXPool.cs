/*
 * Pools skill effect objects by effect name and plays them on warriors in batches. Awake preloads
 * one instance per distinct effect name used by each side's battle warriors for skill indices 0
 * and 1. AddSkillTarget queues an effect for a warrior. ShowFx later takes an inactive instance
 * for each queued effect, places it at the warrior's commander and activates it. Only inactive
 * instances are handed out. Each instance has its own parent object, and that parent is what gets
 * moved and turned.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillFXPool : MonoBehaviour 
{	
	private class WarriorFxInfo
	{
		public string m_strFxName;
		public ESide m_eSide;
		public bool m_bMute;
		
		public WarriorFxInfo(string name, ESide side, bool bMute)
		{
			m_strFxName = name;
			m_eSide = side;
			m_bMute = bMute;
		}
	}
	
	private static string m_strFxRootName = "SkillFxRoot";
	private Dictionary<string, List<GameObject> > m_kFxPool = new Dictionary<string, List<GameObject>>();
	private Dictionary<int, List<WarriorFxInfo>> m_kWarriorFxs = new Dictionary<int, List<WarriorFxInfo>>();
	
	void Awake()
	{
		prepareFXPool(0);
		prepareFXPool(1);
	}
	
	private void prepareFXPool(int nSkillIndex)
	{	
		loadFxOnSide( ESide.SIDE_Red, nSkillIndex );
		loadFxOnSide( ESide.SIDE_Blue, nSkillIndex );	
		loadFxOnSide( ESide.SIDE_Neutral, nSkillIndex );
	}	
	
	private void loadFxOnSide( ESide side, int nSkillIndex )
	{
		List<WarriorDesc> warriors = Singleton<SYSBattleSystem>.Instance().GetBattleWarrior(side);
		
		if( warriors == null )
		{
			return;
		}
		
		foreach( WarriorDesc warrior in warriors )
		{
			int nSkillId = warrior.nSkillID;
			
			SYSBattleSystem.SkillItem skItem = Singleton<SYSBattleSystem>.Instance().GetSkill( nSkillId, nSkillIndex );
			
			// Only names not yet in the pool are loaded, so warriors sharing an effect cause one
			// preload. GetFreeFx adds the name key even when loading fails, so a failed name is
			// not tried again here.
			if( skItem != null && !m_kFxPool.ContainsKey( skItem.strFX ) )
			{
				GetFreeFx( skItem.strFX, side );
			}
		}
	}
	
	private void Active( GameObject kGo, bool bMute )
	{
		kGo.SetActive(true);
		
		// Audio is switched off for muted effects, which AddSkillTarget sets for every skill index
		// other than 0.
		if( kGo.audio != null )
		{
			if( bMute )
			{
				kGo.audio.enabled = false;
			}
			else
			{
				kGo.audio.enabled = true;				
			}
		}
		
		ResourceMgr.StartParticleEmitters( kGo );
		ResourceMgr.ReplayAnimatioinForwards(kGo, 1.0f);	
	}	
	
	protected GameObject GetFreeFx( string name, ESide side ) 
	{	
		if( !m_kFxPool.ContainsKey( name ) )
		{
			m_kFxPool.Add( name, new List<GameObject>() );
		}
		
		List<GameObject> xs = m_kFxPool[name];
		
	    GameObject freeFx = null;
	    // If several instances are inactive, the last one in the list is taken.
	    for (int i = 0; i < xs.Count; i++) 
		{
	      if( !xs[i].activeSelf )
			{
				freeFx = xs[i];
			}
	    }
	  
		if( freeFx == null )
		{			
			freeFx = ResourceMgr.LoadResources( name );		
			if( freeFx != null )
			{
				// Each instance gets its own root object, so ShowFx can place and turn the root
				// while the instance keeps a fixed local offset.
				GameObject owner = new GameObject( SkillFXPool.m_strFxRootName );
				freeFx.transform.parent = owner.transform;
				
				xs.Add( freeFx );
				
				freeFx.SetActive( false );
			}	

			
		}
		
	    return freeFx;
	 }
	
	public void AddSkillTarget( int nSkillId, int nSkillIndex, int kWarriorIds, int nWarriorFire )
	{
		SYSBattleSystem.SkillItem skItem = Singleton<SYSBattleSystem>.Instance().GetSkill( nSkillId, nSkillIndex );
		if( skItem == null )
		{
			Debug.LogError( string.Format( "Skill id is not found: {0}", nSkillId ) );
			return;
		}
		
		if( !m_kWarriorFxs.ContainsKey( kWarriorIds ) )
		{
			m_kWarriorFxs.Add( kWarriorIds, new List<WarriorFxInfo>() );
		}
		
		ESide side = ESide.SIDE_Neutral;
		// Side comes from the value range: below 10000 is red, 10000 to 19999 is blue, and
		// anything else is neutral; 12345 gives blue.
		if( nWarriorFire < 10000 )
		{
			side = ESide.SIDE_Red;
		}
		else if( nWarriorFire < 20000 )
		{
			side = ESide.SIDE_Blue;			
		}
		
		m_kWarriorFxs[kWarriorIds].Add( new WarriorFxInfo(skItem.strFX, side, (nSkillIndex != 0)) );
	}
	
	bool HasFxRoot(GameObject kGo)
	{
		return true;
	}
	
	public void ShowFx()
	{		
		foreach(KeyValuePair<int, List<WarriorFxInfo>> kPair in m_kWarriorFxs)
		{
			Warrior warrior = Game.Instance().GetBattlefield().GetWarriors().GetWarriorByGlobalID( kPair.Key );
			
			if( warrior != null )
			{
				Unit unit = warrior.GetCommander();
				
				for(int i = 0; i < kPair.Value.Count; i ++)
				{
					WarriorFxInfo fxInfo = kPair.Value[i];
					// Active below must run before the next lookup of the same name, since only
					// inactive instances are handed out.
					GameObject kFx = GetFreeFx( fxInfo.m_strFxName, fxInfo.m_eSide );
					kFx.transform.parent.position = unit.GetTransform().position;
					// Effects on the blue side face the other way by turning the root 180 degrees
					// around y.
					if(fxInfo.m_eSide == ESide.SIDE_Blue)
						kFx.transform.parent.localEulerAngles = new Vector3(0, 180f, 0);
					else
						kFx.transform.parent.localEulerAngles = new Vector3(0, 0f, 0);
				
					kFx.transform.localPosition = new Vector3(0, 0.5f, 0);
					Active( kFx, fxInfo.m_bMute);	
				}				
			}
			
			// The queue is emptied even when the warrior is not found, so that warrior's effects
			// are dropped.
			kPair.Value.Clear();
		}
	}
	
	void OnDestroy()
	{
		m_kWarriorFxs.Clear();
		
		foreach(KeyValuePair<string, List<GameObject>> kPair in m_kFxPool)
		{
			foreach(GameObject kGo in kPair.Value)
			{
				// The per-instance root is destroyed along with the instance.
				Object.Destroy(kGo.transform.parent.gameObject);
				Object.Destroy(kGo);
			}
		}
		
		m_kFxPool.Clear();
	}
};
