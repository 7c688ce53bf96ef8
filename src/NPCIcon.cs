/*
 * At start, reads the "NPCIcon" config section keyed by m_strNPCIndex. The object stays visible
 * when the key is missing or its value is 1, and any other number hides it.
 */
using UnityEngine;

public class NPCIcon : MonoBehaviour 
{
	//NPC的编号，外部置入
	public string m_strNPCIndex;
	
	void Start()
	{
		string strVal;
		int nValue;
		bool bIsExit	= Singleton<UT_IniConfigSystem>.Instance().Get("NPCIcon", m_strNPCIndex, out strVal);
		if( bIsExit == false )
		{
			nValue		= 1;
		}
		else
		{
			nValue		= int.Parse(strVal);
		}
		
		gameObject.SetActive( nValue == 1 ? true : false);
	}
}
