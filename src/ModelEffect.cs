/*
 * Shows a loaded prefab as a timed effect. The constructor loads it inactive, Start shows it,
 * Finish hides it, and Fini destroys it. Each Update that the base class reports as running keeps
 * the model at the attached transform. Once ticked time exceeds the duration, it restarts the
 * model if looping or finishes it otherwise.
 */
using System;
using UnityEngine;


public class ModelEffect : EffectBase
{
	float m_duration;
	GameObject m_model;
	Transform m_joint;
	bool m_loop;

	public ModelEffect(string res, float  duration , bool isLoop = false)
	{
		m_model = ResourceMgr.LoadResources(res);
		// If loading fails, the model stays null and the duration and loop flag keep their
		// defaults. The null checks in Start, Finish and Fini then skip the model.
		if(m_model == null)
		{
			Debug.LogError("Load ModelEffect Failed! " + res);
			return;
		}
		m_model.SetActive(false);
		m_duration = duration;
		m_loop = isLoop;
	}
	
	public override bool Init()
	{
		m_inited = true;
		return m_inited;
	}
	
	public override void AttachTo(Transform trm)
	{
		m_joint = trm;
		if(m_model != null)
		{
			m_model.transform.position = trm.position;
		}
	}
	
	public override void Start()
	{
		base.Start();
		if(m_model != null)
		{
		m_model.SetActive(true);
		}
	}
	
	public override void Finish()
	{
		base.Finish();
		if(m_model != null)
		{
		m_model.SetActive(false);
		}
	}
	
	public override void Fini()
	{
		if(m_model != null)
		{
			UnityEngine.Object.Destroy(m_model);
			m_model = null;
		}
	}
	
	public override bool Update(float dTime)
	{
		if(base.Update(dTime))
		{
			if(m_tickedTime > m_duration)
			{
				if(m_loop)
				{
					// A looping effect resets its timer and is toggled off and on, so it is
					// re-enabled for the next cycle.
					m_tickedTime = 0.0f;
					m_model.SetActive(false);
					m_model.SetActive(true);
				}
				else
				{
					Finish();
				}
			}
			
			if(m_joint != null)
			{
				// Re-attaching every frame makes the model follow the joint's position; rotation
				// is not copied.
				AttachTo(m_joint);
			}
			
			return true;
		}
		
		return false;
	}

}
