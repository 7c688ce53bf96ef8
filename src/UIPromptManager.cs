/*
 * Attaches one prompt badge to each host GameObject and keeps it in a static dictionary keyed by
 * the host. The first call for a host loads the prompt prefab, parents it under the host, places
 * it from the host's BoxCollider size and stores it. Later calls reuse that same badge, so its
 * position is fixed by whichever method bound it first. Every method then forwards its value to
 * one of UIPrompt's setters. Hosts must have a BoxCollider, and all the methods share one badge
 * per host, so the last call decides what it shows.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPromptManager
{
	/// <summary>
	/// 绑定一个感叹号
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="bShow">If set to <c>true</c> b show.</param>
	static Dictionary<GameObject,GameObject> m_dictPrompt = new Dictionary<GameObject, GameObject>();
	public static void BindPrompt(GameObject go,bool bShow)
	{
		GameObject goPrompt;
		//检查Dictionary中是否有此物体
		if( !m_dictPrompt.ContainsKey(go))
		{
            goPrompt = ResourceMgr.LoadUIResources("UI/UI_Prompt_Prefab");
			UIManager.AddChild (go, goPrompt);
			m_dictPrompt.Add (go, goPrompt);

			Vector3 vecPos = Vector3.zero;
			Vector3 vecSize = go.GetComponent <BoxCollider>().size;
			// The badge goes one third of the collider size from the host's centre, toward the top
			// right. A 90×60 collider gives (30, 20).
			vecPos.x = vecSize.x / 3;
			vecPos.y = vecSize.y / 3;
			// The Z value is taken from the host's own local position and moved 6 units toward the
			// camera, so the badge draws in front; the other methods use 5.
			vecPos.z = go.transform.localPosition.z - 6;
			goPrompt.transform.localPosition = vecPos;
		}
		else
		{
			//set null if value not match key
			if(!m_dictPrompt.TryGetValue(go , out goPrompt))
			{
				return;
			}
		}
		UIPrompt prompt = goPrompt.GetComponent<UIPrompt>();
		if(null == prompt)
		{
			return;
		}

		prompt.SetData(bShow);
	}


	/// <summary>
	/// 绑定带有数值的感叹号
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="nCount">N count.</param>
	public static void BindPrompt(GameObject go, int nCount, bool bTranspose = false)
	{
		GameObject goPrompt;
		
		if (!m_dictPrompt.ContainsKey(go))
		{
            goPrompt = ResourceMgr.LoadUIResources("UI/UI_Prompt_Prefab");
			UIManager.AddChild(go, goPrompt);
			m_dictPrompt.Add(go, goPrompt);
			
			Vector3 vecPos = Vector3.zero;
			Vector3 vecSize = go.GetComponent<BoxCollider>().size;

			// bTranspose moves the badge to the top-left corner instead. A 100×40 collider gives
			// (-50, 20), or (50, 20) without it. This is only applied when the badge is first
			// created.
			if(bTranspose)
			{
				vecPos.x = -vecSize.x / 2;
				vecPos.y = vecSize.y / 2;
			}
			else
			{
				vecPos.x = vecSize.x / 2;
				vecPos.y = vecSize.y / 2;
			}
			vecPos.z = go.transform.localPosition.z - 5;
			goPrompt.transform.localPosition = vecPos;
		}
		else
		{
			if(!m_dictPrompt.TryGetValue(go , out goPrompt))
			{
				return;
			}
		}
		UIPrompt prompt = goPrompt.GetComponent<UIPrompt>();
		if(null == prompt)
		{
			return;
		}
		
		prompt.SetData(nCount);
	}

	/// <summary>
	/// Places the badge like the counted version, but shows only the plain dot through
	/// SetDataSmall.
	/// </summary>
	public static void BindPromptForButton(GameObject go, bool bShow, bool bTranspose = false)
	{
		GameObject goPrompt;
		
		if (!m_dictPrompt.ContainsKey(go))
		{
            goPrompt = ResourceMgr.LoadUIResources("UI/UI_Prompt_Prefab");
			UIManager.AddChild(go, goPrompt);
			m_dictPrompt.Add(go, goPrompt);
			
			Vector3 vecPos = Vector3.zero;
			Vector3 vecSize = go.GetComponent<BoxCollider>().size;
			
			if(bTranspose)
			{
				vecPos.x = -vecSize.x / 2;
				vecPos.y = vecSize.y / 2;
			}
			else
			{
				vecPos.x = vecSize.x / 2;
				vecPos.y = vecSize.y / 2;
			}
			vecPos.z = go.transform.localPosition.z - 5;
			goPrompt.transform.localPosition = vecPos;
		}
		else
		{
			if(!m_dictPrompt.TryGetValue(go , out goPrompt))
			{
				return;
			}
		}
		UIPrompt prompt = goPrompt.GetComponent<UIPrompt>();
		if(null == prompt)
		{
			return;
		}
		
		prompt.SetDataSmall(bShow);
	}

	/// <summary>
	/// 绑定一个感叹号
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="bShow">If set to <c>true</c> b show.</param>
	public static void BindPromptForAsk(GameObject go,bool bShow)
	{
		GameObject goPrompt;
		//检查Dictionary中是否有此物体
		if(!m_dictPrompt.ContainsKey(go))
		{
            goPrompt = ResourceMgr.LoadUIResources("UI/UI_Prompt_Prefab");
			UIManager.AddChild (go, goPrompt);
			m_dictPrompt.Add (go, goPrompt);
			
			Vector3 vecPos = Vector3.zero;
			Vector3 vecSize = go.GetComponent <BoxCollider>().size;
			vecPos.x = vecSize.x / 3;
			vecPos.y = vecSize.y / 3;
			vecPos.z = go.transform.localPosition.z - 5;
			goPrompt.transform.localPosition = vecPos;
		}
		else
		{
			//set null if value not match key
			if(!m_dictPrompt.TryGetValue(go , out goPrompt))
			{
				return;
			}
		}
		
		UIPrompt prompt = goPrompt.GetComponent<UIPrompt>();
		if(null == prompt)
		{
			return;
		}
		
		prompt.SetDataAsk(bShow);
	}
}
