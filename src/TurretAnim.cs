/*
 * Drives a projectile trail, a CurveAnimAffector loaded from an effect, from the turret's
 * animation state each frame. During the first m_kEscapeTime seconds of "attack" the trail stays
 * disabled at the spoon bone. After that it starts from the spoon and is enabled so the flight
 * begins. Idle or a stopped animation resets the trail, and "die" hides it. On arrival, OnHit
 * moves the hit effect to the trail and restarts it. Start must run before Update, while Pause and
 * SetTarget return early when their fields are still unset.
 */
using UnityEngine;

public class TurretAnim : MonoBehaviour
{
	private GameObject m_kHit;
	private Animation m_kAnimation;
	private CurveAnimAffector m_kCurveAnim;
	private Transform m_kSpoon;

	public Vector3 m_kTarget;
	private float deltaTime;
	public float m_kEscapeTime = 0.5f;

	void Start () 
	{
		m_kHit = ResourceMgr.LoadResources( "Effect/Zzgf/Fx_toushiche_Hit" );
		m_kHit.SetActive( false );

		m_kCurveAnim = ResourceMgr.LoadResources( "Effect/Zzgf/Fx_toushi_Trail" ).GetComponent<CurveAnimAffector>();
		// Wires arrival of the trail to OnHit.
		m_kCurveAnim.m_kOnArrived = OnHit;

		m_kSpoon = CSVUtility.FindInChildren( transform, "ds_weapon_l" );

		m_kAnimation = CSVUtility.FindInChildren( transform, "Zzgf_dj003a" ).animation;
	}
	
	void Update () 
	{
		foreach( AnimationState state  in m_kAnimation )
		{
			if( state.enabled )
            {
				if( state.name == "attack" )
				{
					// Seconds into the clip. Example: length 2 with normalizedTime 0.2 gives 0.4,
					// below 0.5, so the trail is held at the spoon.
					float m_iCurrentTime = state.length * state.normalizedTime;
					if( m_iCurrentTime < m_kEscapeTime )
					{
						if( m_kCurveAnim.audio != null && m_kCurveAnim.audio.isPlaying )
						{
							m_kCurveAnim.audio.Stop();
						}

						// Disabling here means the next enable runs the trail's OnEnable, which
						// restarts its flight clock.
						m_kCurveAnim.enabled = false;
						m_kCurveAnim.transform.position = m_kSpoon.position;
					}
					else
					{
						if( m_kCurveAnim.audio != null && !m_kCurveAnim.audio.isPlaying )
						{
							m_kCurveAnim.audio.Play();
						}

						// m_start is refreshed on every frame of the flight, so the lerp's start
						// point follows the spoon.
						m_kCurveAnim.m_start = m_kSpoon.position;
						m_kCurveAnim.enabled = true;
					}
				}
				else if( state.name == "idle" )
				{
					m_kCurveAnim.enabled = false;
					m_kCurveAnim.transform.position = m_kSpoon.position;
				}
				else if( state.name == "die" )
				{
					m_kCurveAnim.gameObject.SetActive( false );
				}
			}
		}

		// When no clip plays, the trail is parked at the spoon.
		if( !m_kAnimation.isPlaying )
		{
			m_kCurveAnim.enabled = false;
			m_kCurveAnim.transform.position = m_kSpoon.position;
		}
	}

	void OnDisable()
	{
		// The trail object is deactivated together with the turret.
		m_kCurveAnim.gameObject.SetActive( false );
	}

	private void OnHit()
	{
		m_kHit.transform.position = m_kCurveAnim.transform.position;
        // Toggling off then on makes the hit object's OnEnable handlers run again even if it was
        // already active.
        m_kHit.SetActive( false );
        m_kHit.SetActive( true );

        if (m_kHit.audio != null && !m_kHit.audio.isPlaying)
        {
            m_kHit.audio.Play();
        }
	}

	public void Pause()
	{
		if( m_kAnimation == null )
		{
			return;
		}

        // Every animation is stopped unless "die" is playing, which is left to finish.
        if( !m_kAnimation.IsPlaying( "die" ) )
        {
            m_kAnimation.Stop();
        }
	}

	public void SetTarget( Vector3 pos )
	{
		if( m_kCurveAnim == null )
		{
			return;
		}

		// Example: a target 30 units away turns the turret toward it, while one 20 units away
		// leaves its facing unchanged. The trail destination is set either way.
		if( ( pos - transform.position ).magnitude > 25f )
        {
            transform.LookAt( pos );
		}

		m_kCurveAnim.m_dst = pos;
	}
}
