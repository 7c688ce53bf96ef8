/*
 * Pop-up announcing a gained siege-machine buff. SetData shows only the model whose index matches
 * the id, sets a close deadline and starts an animation coroutine. Update hides the panel once the
 * deadline passes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class UICupCountryGetBuff : MonoBehaviour {

    public UnityEngine.GameObject m_kThisPanel;

    public UnityEngine.GameObject[] m_kQixie;

    public UnityEngine.GameObject m_kBtnClose;

    public UnityEngine.GameObject m_kShowText;

	public float m_kAutoCloseUITime = 3.0f;
	/// <summary>
	/// Time.time deadline. It is 0 until SetData runs, so any Update before that closes the panel
	/// at once.
	/// </summary>
	private float m_CloseTime;

    void Awake()
    {
        UIEventListener.Get(m_kBtnClose).onClick += OnClickClose;
    }

	void Update()
	{
		if(Time.time > m_CloseTime)
		{
			OnClickClose(m_kBtnClose);
		}
	}

    public void SetData(int buffQiXieID)
    {
        m_kShowText.SetActive(false);
		m_CloseTime = Time.time + m_kAutoCloseUITime;
        for (int i = 0; i < m_kQixie.Length; ++i)
        {
            m_kQixie[i].SetActive(false);
            if (i == buffQiXieID)
            {
                m_kQixie[i].SetActive(true);
            }
        }
        this.gameObject.SetActive(true);
        StartCoroutine(playAnimation(buffQiXieID));
    }

    /// <summary>
    /// Id 0 first plays idle2. After 0.35 seconds the text appears and ids 0 to 2 each play their
    /// action clip.
    /// </summary>
    IEnumerator playAnimation(int buffQiXieID)
    {
        if (buffQiXieID == 0)
        {
            m_kQixie[0].animation.Play("idle2");
        }

		yield return new WaitForSeconds(0.35f);

        m_kShowText.SetActive(true);

        switch (buffQiXieID)
        {
            case 0:
                m_kQixie[0].animation.Play("climbup");
                break;
            case 1:
                m_kQixie[1].animation.Play("attack2");
                break;
            case 2:
                m_kQixie[2].animation.Play("attack2");
                break;
        }
    }

    void OnClickClose(GameObject go)
    {
        // Hides m_kThisPanel, which may be a different object from this component's.
        m_kThisPanel.SetActive(false);
    }
}
