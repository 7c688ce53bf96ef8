/*
 * Shows one adventure event's picture and description, then sends a click on to the next step.
 * SetData looks up the event row, loads the image, hides the description and raises bShow. The
 * next Update clears that flag and calls Show, which schedules ShowText half a second later.
 * ShowText fills the title and description and adds a typewriter effect. OnClick ignores input
 * until that text is shown, then starts a chained show, opens the choice panel or asks to complete
 * the dispatch event.
 */
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;

public class UIAdventurePic : MonoBehaviour
{
    public UILabel m_kLabDes;
    public GameObject m_kTitle;
    public UILabel m_kLabTitle;
    public UITexture m_kHead;
    public UIAdventureEventChoose m_kChoose;
    public UIEvent m_kAdventure;

    /// <summary>
    /// Row of CSVEventShow for the current event; it stays null after SetData gets an unknown id,
    /// and then OnClick does nothing.
    /// </summary>
    private CSVEventShow.Item m_kItem = null;
    private bool bShow = false;
    private int m_nEventId = 0;
    private int m_nGuid = 0;
    /// <summary>
    /// Characters per second given to each TypewriterEffect that ShowText adds.
    /// </summary>
    private int m_nSpeed = 80;
    private List<string> m_stParams = null;

    private void Awake()
    {
      
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(bShow)
        {
            // The flag is cleared before Show, so each SetData call schedules the delayed text
            // only once.
            bShow = false;
            Show();
        }
       

    }

    public void SetData(int nEventShowId, List<string> param = null)
    {
        m_nEventId = nEventShowId;
        m_kItem = CSVEventShow.Instance().GetItem(nEventShowId);
        if (null == m_kItem)
        {
            return;
        }
        RenderUtility.LoadUITexture(m_kHead, "UI/Event/" + m_kItem.strPicName, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
        m_kLabDes.gameObject.SetActive(false);
        // A null param keeps the previous list, so format arguments from an earlier event can
        // still fill this event's text.
        if(param != null)
            m_stParams = param;
        bShow = true;
    }


    private void Show()
    {
        Invoke("ShowText", 0.5f);
    }

    private void ShowText()
    {
        m_kLabDes.gameObject.SetActive(true);
        // Only the first two params are used: with two or more, items 0 and 1 fill the
        // description's format slots; with fewer, the description is shown as it stands.
        if (m_stParams != null && m_stParams.Count > 1)
        m_kLabDes.text = string.Format(m_kItem.strDesc, m_stParams[0], m_stParams[1]);
        else
            m_kLabDes.text = m_kItem.strDesc;
        m_kLabTitle.text = m_kAdventure.GetEventName();
        m_kTitle.SetActive(true);
        //增加打字机效果
        var twE = m_kLabDes.gameObject.AddComponent<TypewriterEffect>();
        twE.charsPerSecond = m_nSpeed;
    }

    void OnClick()
    {
        if (null == m_kItem)
        {
            return;
        }

      

        if (animation.IsPlaying("medium_outline"))
            return;


        //点击过程中
        if (m_kLabDes.gameObject.activeSelf == false || m_kLabDes.gameObject.GetComponent<TypewriterEffect>() != null || m_kLabDes.text == string.Empty)
        {
            return;
        }

        if (0 != m_kItem.nShowIDs)//进入多段的表现
        {
            m_kLabDes.gameObject.SetActive(false);
            m_kAdventure.StartEventShow(m_kItem.nShowIDs);
        }
        else
        {
            int nGuid = m_kAdventure.GetDispatchGuid();
            // The literal string "null" as the first option means the event offers no choices, so
            // the reward is claimed at once with option 0.
            if (m_kItem.strOption1 != "null")
            {
                m_kChoose.SetData(nGuid, m_nEventId);
                m_kLabDes.gameObject.SetActive(false);
            }
            else//奖励直接领取
            {
                Singleton<SysAdventureEvent>.Instance().OnReqCompleteDispatchEvent(nGuid, 0); //完成冒险事件
                if (m_kAdventure.GetBigEventFlag())
                {
                   PlayerData.Instance().IncreaseDirtyFlag(DataTypeIndex.DTI_DispatchBigEvent); //有冒险波完成，清空红点，所有状态都刷新一遍
                }
            }
        }
    }

    void OnDisable()
    {
        m_kLabTitle.text = string.Empty;
    }
}
