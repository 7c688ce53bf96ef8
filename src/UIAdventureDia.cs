/*
 * Dialogue panel for one step of a dispatch event. SetData loads the step row and the NPC texture.
 * The next Update schedules the text for half a second later, and the text then types out. A click
 * after typing either opens the next step through the event owner, opens the option panel, or
 * sends the completion request with no option.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAdventureDia : MonoBehaviour {
    public UILabel m_kLabDes;
    public GameObject m_kTitle;
    public UILabel m_kLabTitle;
    public UITexture m_kHead;
	public UIEvent	m_kAdventure;
	public UIAdventureEventChoose	m_kChoose;
    private CSVEventShow.Item    m_kItem;

    private bool bShow;

    private int m_nSpeed = 80;

    private int m_nEventShowId = 0;

    private int m_nGuid = 0;

    private List<string> m_stParams;
	// Use this for initialization
    void Awake()
    {

    }
	
	// Update is called once per frame
	void Update () {
        // Show runs from Update rather than from SetData, so display starts on the frame after the
        // data is set.
        if (bShow)
        {
            bShow = false;
            Show();
        }
	}

    public void SetData(int nEventShowId,List<string> param = null)
    {
        m_nEventShowId = nEventShowId;
        m_kItem = CSVEventShow.Instance().GetItem(nEventShowId);

        if (m_kItem == null)
        {
            return;
        }
        // A null param keeps the earlier parameters, so values from a previous call are still used
        // for formatting.
        if (param != null)
        {
            m_stParams = param;
        }

        RenderUtility.LoadUITexture(m_kHead, m_kItem.strNpcName, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);


        m_kLabDes.gameObject.SetActive(false);
        bShow = true;
    }

    private void Show()
    {
        // Invoke finds ShowText by name, so renaming that method would stop the text appearing
        // without any compile error.
        Invoke("ShowText", 0.5f);
    }
    private void ShowText()
    {

        m_kLabDes.gameObject.SetActive(true);
        // The description is formatted with the first two parameters only when at least two exist;
        // otherwise it is shown unformatted.
        if (m_stParams != null && m_stParams.Count > 1)
        {
            m_kLabDes.text = string.Format(m_kItem.strDesc, m_stParams[0], m_stParams[1]);
        }
        else
        {
            m_kLabDes.text = m_kItem.strDesc;
        }
        m_kLabTitle.text = m_kAdventure.GetEventName();
        m_kTitle.SetActive(true);

        // A new TypewriterEffect is added each time; OnClick treats its presence as a sign that
        // typing is still in progress.
        TypewriterEffect effect = m_kLabDes.gameObject.AddComponent<TypewriterEffect>();
        effect.charsPerSecond = m_nSpeed;
    }
    void OnDisable()
    {
        // Clearing the title means a reused panel shows no old name before ShowText sets it.
        m_kLabTitle.text = string.Empty;
    }

    void OnClick()
    {
        if (m_kItem == null)
        {
            return;
        }
        if (gameObject.animation.IsPlaying("medium_outline"))
        {
            return;
        }
        // A click counts only when the text is visible, no TypewriterEffect remains and the text
        // is not empty.
        if (m_kLabDes.gameObject.activeSelf && (m_kLabDes.gameObject.GetComponent<TypewriterEffect>()==null) && m_kLabDes.text != string.Empty)
        {
            if (m_kItem.nShowIDs == 0) // 完成
            {
                int guid = m_kAdventure.GetDispatchGuid();
                // Compares against the literal text "null", which the table uses to mean the step
                // has no options.
                if (m_kItem.strOption1 != "null")
                {
					m_kChoose.SetData (guid,m_nEventShowId);
					m_kLabDes.gameObject.SetActive(false);
                    
                } else {
					Singleton<SysAdventureEvent>.Instance().OnReqCompleteDispatchEvent(guid,0);
					if (m_kAdventure.GetBigEventFlag())
					{
						// Big events also raise the dirty flag for dispatch big events.
						PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_DispatchBigEvent);
					}
                }


            }
            else
            {
                m_kLabDes.gameObject.SetActive(false);
                m_kAdventure.StartEventShow(m_kItem.nShowIDs);
            }
        }
        
    }
    
}
