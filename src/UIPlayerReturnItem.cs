/*
 * Shows one returning-player quest row: its description with colored progress, an icon, a claim
 * button and up to three reward icons. UIPlayerReturn.Refresh calls SetData, which stores the
 * quest for the click handler. A click sends a claim request only while the reward is unclaimed
 * and the target count has been reached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPlayerReturnItem : MonoBehaviour
{
    public UILabel m_kQuestDes;
    public UITexture m_kQuestIcon;
    public UITexture m_kTexBtnBg;

    public GameObject m_kRewardButton;
    public GameObject m_kRewardParent;
    /// <summary>
    /// Three icons are created on the first SetData and reused on later calls.
    /// </summary>
    List<UIResIcon> m_kResList = new List<UIResIcon>();

    sanguoprotocol.PlayerReturnItem m_returnItem = null;

    public void SetActive(bool active)
    {
        this.gameObject.SetActive(active);
    }
 
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(m_kRewardButton).onClick += OnClickRewardBtn;
    }

    void OnClickRewardBtn(GameObject go)
    {
        // A claim needs an unclaimed reward and count >= nNeedCount; otherwise the click is
        // ignored and nothing is sent.
        if (m_returnItem == null || m_returnItem.rewarded)
        {
            return;
        }
        CSVPlayerReturnQuest.Item recallItem = CSVPlayerReturnQuest.Instance().GetItem(m_returnItem.csvID);
        if (recallItem == null)
        {
            return;
        }
        
        if (m_returnItem.count >= recallItem.nNeedCount)
        {
            Singleton<SYSPlayerReturn>.Instance().SendGetRewardMsg(m_returnItem.csvID);
        }
    }

    public void SetData(sanguoprotocol.PlayerReturnItem returnItem)
    {
        CSVPlayerReturnQuest.Item recallItem = CSVPlayerReturnQuest.Instance().GetItem(returnItem.csvID);
        // An unknown csvID leaves the row showing its previous quest.
        if (recallItem == null)
        {
            return;
        }
        m_returnItem = returnItem;

        string countColor = string.Empty;
        // NGUI color tags: red below the target, green once it is reached.
        if (returnItem.count < recallItem.nNeedCount)
        {
            countColor = "[f64848]";
        }
        else
        {
            countColor = "[73ff72]";
        }

        // Progress is capped at the target; for example, count 12 with need 10 shows (10/10).
        int currentCount = Mathf.Min(returnItem.count, recallItem.nNeedCount);
        m_kQuestDes.text = recallItem.nTitle + countColor + " (" + currentCount + "/" +  recallItem.nNeedCount + ")";

        RenderUtility.LoadUITexture(m_kQuestIcon, recallItem.nIcon, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        UILabel btnLabel = m_kRewardButton.GetComponentInChildren<UILabel>();
        // The locked state takes precedence over the received state.
        if (returnItem.count < recallItem.nNeedCount)
        {
            btnLabel.text = ConstString.UI_PLAYER_RETURN_REWARD_LOCKEC;
            RenderUtility.LoadUITexture(m_kTexBtnBg, "Common/Button/ButtonYellowBg03_off_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        }
        else if (returnItem.rewarded)
        {
            btnLabel.text = ConstString.Received;
            RenderUtility.LoadUITexture(m_kTexBtnBg, "Common/Button/ButtonYellowBg03_off_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        }
        else
        {
            btnLabel.text = ConstString.Receive;
            RenderUtility.LoadUITexture(m_kTexBtnBg, "Common/Button/ButtonYellowBg03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        }
        // The button background stays visible only while the reward is unclaimed.
        m_kTexBtnBg.gameObject.SetActive(false);
        if (!returnItem.rewarded)
        {
            m_kTexBtnBg.gameObject.SetActive(true);
        }

        if (m_kResList.Count <= 0)
        {
            for (int i = 0; i < 3; i++)
            {
                UIResIcon resIcon = SYSInfoSystem.Instance().GetResIcon();
                resIcon.transform.parent = m_kRewardParent.gameObject.transform;
                resIcon.transform.localPosition = new Vector3(0.0f, 0.0f, -5.0f);
                resIcon.transform.localScale = new Vector3(0.75f, 0.75f, 1.0f);
                m_kResList.Add(resIcon);
            }
        }

        string[] itemString =
        {
            recallItem.nReward1,
            recallItem.nReward2,
            recallItem.nReward3
        };
        for (int i = 0; i < itemString.Length; i++)
        {
            // Field 0 is the resource ID, and the amount is field 2 times field 1; for example,
            // "1001|2|50" gives ID 1001 and amount 100. Non-numeric fields make Convert.ToInt32
            // throw.
            string[] itemInfo = itemString[i].Split('|');
            if (itemInfo.Length >= 3)
            {
                m_kResList[i].gameObject.SetActive(true);
                m_kResList[i].SetRes(Convert.ToInt32(itemInfo[0]), 0, 0, Convert.ToInt32(itemInfo[2]) * Convert.ToInt32(itemInfo[1]));
                m_kResList[i].SetTip(1);
                m_kResList[i].SetEnable(true);
            }
            else
            {
                // A reward string with fewer than three fields hides its icon. That icon is shown
                // again when a later quest fills the same slot.
                m_kResList[i].gameObject.SetActive(false);
            }
        }
    }
}
