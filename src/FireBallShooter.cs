/*
 * Fires a single fireball after a delay. Once ticked time passes m_delayedTime, it plays the
 * attack clip and sets up the bullet from a weapon bone toward m_dst with a wall decal. After that
 * it updates the bullet every frame and triggers it while the attack clip is between 10% and 30%
 * through.
 */
using UnityEngine;

public class FireBallShooter : MonoBehaviour
{
	BulletEffect m_bullet;
	public Transform m_dst;
	public bool m_cameraFollow = false;
	public float m_delayedTime = 0.0f;
	float m_tickedTime = 0.0f;
	bool m_triggered = false;
	AnimationState m_attackState;
	
	// Use this for initialization
	void Start ()
	{
		m_bullet = new BulletEffect("Effect/Guozhan/Fx_TouShi_Trail_01", 0.7f, false);
		m_bullet.m_cameraFollow = m_cameraFollow;
		
		m_bullet.m_showAlways = false;
		
		Animation animation = gameObject.GetComponentInChildren<Animation>();
		m_attackState = animation["attack1"];
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		m_tickedTime += Time.deltaTime;
		// m_triggered makes the setup run only once; every later frame only advances the bullet.
		if(!m_triggered && m_tickedTime > m_delayedTime)
		{
			if(m_bullet != null)
			{
				m_triggered = true;
				var animation = gameObject.GetComponentInChildren<Animation>();
				if(animation != null)
				{
					animation.Play("attack1");
				}
				m_bullet.Init();
				Transform src = transform.FindChild("root/bone00/ds_weapon_l");
				m_bullet.AttachTo(src);
				m_bullet.SetSrcDst(src, m_dst.position, new Bounds());
				
				GameObject goPrefab = ResourceMgr.LoadResources("Effect/Guozhan/Fx_TouShi_Hit_002_01");
				goPrefab.SetActive(false);
				m_bullet.m_wallDecal = goPrefab;
				// Places the wall decal 2 units along x from the target.
				m_bullet.m_decalX = m_dst.position.x + 2.0f;
				
				
				m_bullet.Start();
			}
		}
		
		if(m_triggered && m_bullet != null)
		{
			m_bullet.Update(Time.deltaTime);
			// TriggerStart is called on every frame that falls inside this window of the clip, not
			// just once.
			if(m_attackState != null && m_attackState.normalizedTime > 0.1f && m_attackState.normalizedTime < 0.3f)
			{
				m_bullet.TriggerStart();
			}
		}
		
	}
}
