/*
 * Per-soldier state read by ImposterSystem: an animation clock, the single pooled item held for
 * its current level, its transform, combat and movement flags, and a countdown of frames to skip.
 */
using UnityEngine;

public class ImposterUnit {
	
	public string m_animName;
	public float m_animSpeed = 1.0f;
	public float m_animTime;
	public float m_animLength;
	public LODLevel m_lodLevel = LODLevel.LOD_None;
	
	public LOD0Item m_lod0;
	public LODItem m_lodOther;
	
	public ESide m_miliSide;

	public Transform m_transform;
	public float m_distFromCommander;
	public bool m_oneShot;
	public Vector3 m_vel;
	public bool m_arriveAtTarget = true;
	public float m_angleVariant;
	public float m_targetDist;
	public bool m_isFighting;
	public bool m_isDead;
	public bool m_isMoving;
	public ImposterUnit m_enemyUnit;
	
	public int m_frameToWait;
	
	public ImposterUnit() {
	}
	
}
