using UnityEngine;

public class UIPortalController : MonoBehaviour {
	public GameObject m_kPanel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Polled every frame; the panel is shown only while at least one card is waiting to be
		// collected.
		if(Singleton<SYSCardSystem>.Instance().CollectCount() > 0)
		{
			if(!m_kPanel.activeSelf)
			{
				m_kPanel.SetActive(true);
			}
		}
		else
		{
			if(m_kPanel.activeSelf)
			{
				m_kPanel.SetActive(false);
			}
		}
	}
}
