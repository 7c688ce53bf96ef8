using UnityEngine;

/// <summary>
/// Fires a one-time player callback when the player comes within 2 units, measured horizontally, of
/// a point on one map. It fires again only after the player has left the radius or the scene has
/// changed.
/// </summary>
public class SimpleTriger  
{
	static public readonly float m_fRadius = 2.0f;
	
	public bool m_bPreInTriger;
	public bool m_bNowInTriger;
	
	public Vector3 m_kTrigerCenter;
	
	public enum eTrigerType
	{ 
		TT_TUITU,
	};
	public eTrigerType m_eType;
	
	public int m_iMapID;
	
	private CityPlayer m_kPlayer;
	
	public SimpleTriger(int iMapID, Vector3 kCenter, eTrigerType eType, CityPlayer kPlayer)
	{
		m_iMapID = iMapID;
		m_kTrigerCenter = kCenter;
		m_eType = eType;
		m_kPlayer = kPlayer;
	}
	
	public void Update(Vector3 kCurPos)
	{
		int nowMapID= (int)Game.Instance().GetCurScene();
		if(nowMapID != m_iMapID)
		{
			// Being on another scene counts as being outside, so coming back and entering fires
			// the callback again.
			m_bPreInTriger = false;
			return ;
		}
		
		float distance = CityHelper.GetHorizontalDistance(kCurPos, m_kTrigerCenter);
		
		if( distance < m_fRadius )
		{
			// Fires only on the frame the player enters the radius, not on every frame spent
			// inside it.
			if(!m_bPreInTriger)
			{
				m_kPlayer.PositionTriger(m_eType);
				m_bPreInTriger = true;
			}
		}
		else 
		{
			m_bPreInTriger = false;
		}
	}
}
