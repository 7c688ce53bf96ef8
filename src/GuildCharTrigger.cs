/*
 * Drives a character's materials and visibility while another collider stays inside its trigger.
 * Entering swaps every child material to one shared override shader and records each material's
 * earlier shader. Staying raises the material _Alpha for the first second, then turns off the
 * renderers, the FakeShadow and the Animation. Exiting puts the recorded shaders back and turns
 * everything on again. The renderer array and the stay timer carry state from enter through stay
 * to exit.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildCharTrigger : MonoBehaviour
{
	/// <summary>
	/// Each material paired with the shader it had before the override, filled on enter and emptied
	/// on exit.
	/// </summary>
	private List<MatShaderPair> m_prevMtls;
	private float m_triggerStayTime;
	private Renderer[] m_renderers;
	/// <summary>
	/// Static, so the shader lookup by name is done once and shared by every instance.
	/// </summary>
	public static Shader m_overrideShader;
	private const float MAX_ALPHA = 0.4f;
	private const float FADE_DURATION = 1f;
	private struct MatShaderPair
	{
		public Material _material;
		public Shader _shader;

		public MatShaderPair(Material mtl, Shader shader)
		{
			this._material = mtl;
			this._shader = shader;
		}
	}

	private void Start()
	{
		if (GuildCharTrigger.m_overrideShader == null)
		{
			GuildCharTrigger.m_overrideShader = Shader.Find("PPSG/Player Custom Alpha");
		}
		this.m_prevMtls = new List<GuildCharTrigger.MatShaderPair>();
		this.m_triggerStayTime = 0f;
	}

	private void OnTriggerStay(Collider other)
	{
		// Until enter has filled m_renderers, the timer still runs but nothing is changed.
		this.m_triggerStayTime += Time.deltaTime;
		if (this.m_renderers != null)
		{
			if (this.m_triggerStayTime > 1f)
			{
				for (int i = 0; i < this.m_renderers.Length; i++)
				{
					this.m_renderers[i].enabled = false;
				}
				FakeShadow component = base.gameObject.GetComponent<FakeShadow>();
				if (component != null)
				{
					component.HideShadow();
				}
				global::UnityEngine.Animation component2 = base.gameObject.GetComponent<global::UnityEngine.Animation>();
				if (component2)
				{
					component2.enabled = false;
				}
			}
			else
			{
				for (int j = 0; j < this.m_renderers.Length; j++)
				{
					Material[] materials = this.m_renderers[j].materials;
					for (int k = 0; k < materials.Length; k++)
					{
						Material material = materials[k];
						// Alpha grows linearly with time inside the trigger, for example 0.5 s
						// gives 0.5 / 1 * 0.4 = 0.2, up to 0.4 at one second.
						material.SetFloat("_Alpha", this.m_triggerStayTime / 1f * 0.4f);
					}
				}
			}
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		// Renderers are gathered again on each entry, so children added since the last entry are
		// included.
		this.m_renderers = base.gameObject.GetComponentsInChildren<Renderer>();
		for (int i = 0; i < this.m_renderers.Length; i++)
		{
			Material[] materials = this.m_renderers[i].materials;
			for (int j = 0; j < materials.Length; j++)
			{
				// The original shader is saved before the swap so exit can put it back; a second
				// enter without an exit does not save the override as a "previous" shader.
				if (materials[j].shader != GuildCharTrigger.m_overrideShader)
				{
					this.m_prevMtls.Add(new GuildCharTrigger.MatShaderPair(materials[j], materials[j].shader));
				}
				materials[j].shader = GuildCharTrigger.m_overrideShader;
			}
		}
	}

	private void OnTriggerExit(Collider other)
	{
		// Stay time is reset here, so a later entry starts the fade from the beginning.
		this.m_triggerStayTime = 0f;
		for (int i = 0; i < this.m_prevMtls.Count; i++)
		{
			GuildCharTrigger.MatShaderPair matShaderPair = this.m_prevMtls[i];
			// Writes through the stored Material reference, so the renderer's material gets its
			// original shader back.
			matShaderPair._material.shader = this.m_prevMtls[i]._shader;
		}
		this.m_prevMtls.Clear();
		for (int j = 0; j < this.m_renderers.Length; j++)
		{
			this.m_renderers[j].enabled = true;
		}
		FakeShadow component = base.gameObject.GetComponent<FakeShadow>();
		if (component != null)
		{
			component.ShowShadow();
		}
		global::UnityEngine.Animation component2 = base.gameObject.GetComponent<global::UnityEngine.Animation>();
		if (component2)
		{
			component2.enabled = true;
		}
	}
}
