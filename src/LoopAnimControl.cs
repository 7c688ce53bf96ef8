/*
 * Plays every clip of the object's legacy Animation one after another and loops the whole
 * sequence. Start sums the clip lengths, and Update restarts the chain once that much time has
 * passed. For example, clips of 1.5 s and 2 s restart every 3.5 s.
 */
using System.Collections.Generic;
using UnityEngine;

internal class LoopAnimControl : MonoBehaviour
{
	private List<AnimationState> m_states;
	private float m_totalLength;
	private float m_elapsedTime;

	private void Start()
	{
		if (base.animation != null)
		{
			this.m_states = new List<AnimationState>();
			foreach (AnimationState current in base.animation)
			{
				this.m_states.Add(current);
				this.m_totalLength += current.length;
			}
			this._PlayLoop();
		}
	}

	private void _PlayLoop()
	{
		this.m_elapsedTime = 0f;
		// With no clips the total stays 0, so Update calls this every frame and it returns here at
		// once.
		if (this.m_states == null || this.m_states.Count == 0)
		{
			return;
		}
		base.animation.Play(this.m_states[0].name);
		for (int i = 1; i < this.m_states.Count; i++)
		{
			base.animation.PlayQueued(this.m_states[i].name);
		}
	}

	private void Update()
	{
		this.m_elapsedTime += Time.deltaTime;
		if (this.m_elapsedTime >= this.m_totalLength)
		{
			this._PlayLoop();
		}
	}
}
