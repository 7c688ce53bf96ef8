/*
 * Mail-style version of the dispatch event dialogue. It loads a step row, waits a frame and then
 * half a second, and types out the description. On click it advances, offers options or completes,
 * just as the dialogue panel does. Instead of a loaded texture it shows a portrait by numeric id,
 * created on first use and reused for later steps.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAdventureMail : MonoBehaviour {
	
    public UILabel m_kLabDes;
    public GameObject m_kTitle;
    public UILabel m_kLabTitle;
    public UIEvent m_kAdventure;
	public UIAdventureEventChoose	m_kChoose;
    private UIPortraitById m_kHead;
	
    private CSVEventShow.Item    m_kItem;
    private bool bShow;
    private int m_nEventId;


    private int m_nSpeed = 80;

    private int m_nGuid = 0;
    
    private List<string> m_stParams;
    /// <summary>
    /// Local position the portrait takes under this panel.
    /// </summary>
    private Vector3 vOtherPos = new Vector3(165, 65, -5);
	// Use this for initialization
    void Awake()
    {
    }
    
    void Update()
    {
        if (bShow)
        {
            bShow = false;
            Show();
        }
    }
    /// <summary>
    /// Hides both the text and the portrait, so each step starts blank until ShowText runs.
    /// </summary>
    void Init()
    {
        m_kLabDes.gameObject.SetActive(false);
        m_kHead.gameObject.SetActive(false);
    }
    public void SetData(int nEventShowId, List<string> param = null)
    {
        m_nEventId = nEventShowId;
        // The portrait is created only once; later SetData calls reuse it.
        if (m_kHead == null)
        {
            m_kHead = UICardFactory.GetUIPortraitById();
            m_kHead.transform.parent = this.gameObject.transform;
            m_kHead.transform.localScale = new Vector3(1, 1, 1);
            m_kHead.transform.localPosition = vOtherPos;
        }
        Init();
        
        // A null param keeps the earlier parameters for formatting.
        if (param != null)
        {
            m_stParams = param;
        }
        
        m_kItem = CSVEventShow.Instance().GetItem(nEventShowId);
        
        // For an unknown row the panel stays blank, and clicks are ignored because m_kItem is
        // null.
        if (m_kItem == null)
        {
            return;
        }
        m_kLabDes.gameObject.SetActive(false);
        bShow = true;

    }
    
    void Show()
    {
        Invoke("ShowText", 0.5f);
    }
    void ShowText()
    {
        int head = 0;

        // Only names shorter than six characters are parsed as a portrait id. A name such as
        // "1203" shows portrait 1203, while longer names or an id of 0 leave the portrait hidden.
        if (m_kItem.strNpcName.Length < 6)
        {
            head = int.Parse(m_kItem.strNpcName);
        }

        if (head != 0)
        {
            m_kHead.SetId(head);
            m_kHead.gameObject.SetActive(true);
        }

        m_kLabDes.gameObject.SetActive(true);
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
        TypewriterEffect effect = m_kLabDes.gameObject.AddComponent<TypewriterEffect>();
        effect.charsPerSecond = m_nSpeed;
    }
    
    void OnClick()
    {
        if (m_kItem == null)
        {
            return;
        }

        // Clicks are ignored while the opening animation plays.
        if (gameObject.animation.IsPlaying("small_outline"))
        {
            return;
        }
        // A click counts only when the text is visible, typing has finished and the text is not
        // empty.
        if (m_kLabDes.gameObject.activeSelf && m_kLabDes.gameObject.GetComponent<TypewriterEffect>() == null && m_kLabDes.text != string.Empty)
        {
            if (m_kItem.nShowIDs == 0) // 完成
            {
                int guid = m_kAdventure.GetDispatchGuid();
                if (m_kItem.strOption1 != "null")
                {
                    m_kChoose.SetData(guid, m_nEventId);
                    m_kLabDes.gameObject.SetActive(false);

                }
                else
                {
                    Singleton<SysAdventureEvent>.Instance().OnReqCompleteDispatchEvent(guid, 0);
                    if (m_kAdventure.GetBigEventFlag())
                    {
                        PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_DispatchBigEvent);
                    }    
                }

            }
            else
            {
                // Unlike the option branch, this also hides the portrait before the next step is
                // shown.
                Init();
                m_kAdventure.StartEventShow(m_kItem.nShowIDs);
            }
        }
    }
    
    
    void OnDisable()
    {
        m_kLabTitle.text = string.Empty;
    }
    
}
