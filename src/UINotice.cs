/*
 * Scrolling ticker: queued strings are shown one at a time in a label that moves left across a
 * clipped panel. Once a string has fully left the panel, the next is placed at the panel's right
 * edge, and the object deactivates when the queue is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class UINotice : MonoBehaviour {
    
    private const float Speed = 4.0f;

    public UIPanel      m_kPanel    = new UIPanel();       
    public UILabel      m_kContent  = new UILabel();
    List<string>        m_kContentList = new List<string>();

	void Start () {
	
	}
	
	void Update () {
        if (isTextOutOfRange())
        {
            if (m_kContentList.Count <= 0)
            {
                gameObject.SetActive(false);
                return;
            }
            m_kContent.text = m_kContentList[0];
            m_kContentList.RemoveAt(0);
            Vector3 kPosNew = new Vector3(m_kPanel.clipRange.z / 2.0f, 0.0f, 0.0f);
            setPosition(kPosNew);
        }
        else
        {
            Vector3 kOldPos = m_kContent.transform.localPosition;
            // Moves left by Speed × deltaTime × the label's x scale each frame, with y and z held
            // at 0.
            Vector3 kNewPos = new Vector3(kOldPos.x - Speed * Time.deltaTime * m_kContent.transform.localScale.x, 0.0f, 0.0f);
            setPosition(kNewPos);
        }
	}

    public void AddTopNotice(string strContent)
    {
        m_kContentList.Add(strContent);
        gameObject.SetActive(true);
    }

    private bool isTextOutOfRange()
    {
        Vector3 kOldPos = m_kContent.transform.localPosition;
        float fCurPos = kOldPos.x;
        float fTextWidth = m_kContent.relativeSize.x * m_kContent.transform.localScale.x;
        float fPanelWidth = m_kPanel.clipRange.z / 2.0f;
        // For example, a clip width of 400 gives a half-width of 200, so a 300-wide text counts as
        // gone once x is below -500.
        if (0.0f - fCurPos > fTextWidth + fPanelWidth)
        {
            return true;
        }
        return false;
    }

    void setPosition(Vector3 kNewPos)
    {
        m_kContent.transform.localPosition = kNewPos;
    }
}
