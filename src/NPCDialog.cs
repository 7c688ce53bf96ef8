/*
 * Shows a speech bubble holding a random line from a pool chosen by the NPC's type tag. The
 * background is sized to fit the text, and the bubble hides after five seconds or when HideDialog
 * is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NPCDialog : MonoBehaviour 
{
	public UILabel		m_kLabDialog;
	public UISprite		m_kBg;
	
	private List<string> kList	= new List<string>();

	void Awake()
	{
	}

	public void SetDialogDate( int nCardType )
	{
		// The tags match those built in DispatchNPCAI.SetData: 1–4 and 5–8 share pools 1–4, and
		// 100 uses pool 5. Any other tag keeps the current list.
		switch( nCardType)
		{
			//名将
		case 1:
			kList	= Singleton<SysDispatch>.Instance().GetDialog(1);
			break;
		case 2:
			kList	= Singleton<SysDispatch>.Instance().GetDialog(2);
			break;
		case 3:
			kList	= Singleton<SysDispatch>.Instance().GetDialog(3);
			break;
		case 4:
			kList	= Singleton<SysDispatch>.Instance().GetDialog(4);
			break;
		case 5:
			kList	= Singleton<SysDispatch>.Instance().GetDialog(1);
			break;
		case 6:
			kList	= Singleton<SysDispatch>.Instance().GetDialog(2);
			break;
		case 7:
			kList	= Singleton<SysDispatch>.Instance().GetDialog(3);
			break;
		case 8:
			kList	= Singleton<SysDispatch>.Instance().GetDialog(4);
			break;
		case 100:
			kList	= Singleton<SysDispatch>.Instance().GetDialog(5);
			break;
		}
	}

	public void ShowDialog()
	{	
		// With an empty list the index is 0 and the lookup fails, so SetDialogDate must first have
		// loaded a non-empty pool.
		int nRandom			= Random.Range(0, kList.Count);
		m_kLabDialog.text	= kList[nRandom];
		// Width is 15 plus 22 per unit of the label's relative width, so a relative width of 5
		// gives 125.
		m_kBg.transform.localScale = new Vector3(15 + m_kLabDialog.relativeSize.x * 22, 70f, 1f);
		gameObject.SetActive(true);	
		StartCoroutine("Clock", 5f);
	}
	
	IEnumerator Clock()
	{
		yield return new WaitForSeconds(5f);
		HideDialog();
	}

	public void HideDialog()
	{
		// Stops any pending Clock before hiding, so an old timer cannot fire against a later
		// showing.
		StopCoroutine("Clock");
		gameObject.SetActive(false);
	}
}
