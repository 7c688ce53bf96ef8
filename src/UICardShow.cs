/*
 * Scrolls a horizontal card strip to a chosen card with a SpringPanel and keeps a page indicator
 * matched to whichever card is nearest the view centre.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UICardShow : MonoBehaviour {

    public SpringPanel m_kSpringPanel;
    public UIGrid m_kGrid;
    public List<GameObject> m_arrCard = new List<GameObject>();
    public UICardShowSpot m_kCardShowSpot;
    public BoxCollider m_kDragContent;

    /// <summary>
    /// Clamps the index into range and disables centring and dragging so they cannot fight the
    /// spring; onCenterFinish re-enables both. The target x is the card's negated x, which moves
    /// that card to the panel origin.
    /// </summary>
    public void CenterToIndex(int nIndex) {
        if (m_arrCard.Count <= 0)
            return;

        if (nIndex <= 0)
            nIndex = 0;

        if (nIndex >= m_arrCard.Count)
            nIndex = m_arrCard.Count-1;

        float pos_X = m_arrCard[nIndex].transform.localPosition.x;

        setCenterOnChildActive(false);
        m_kDragContent.enabled = false;

        m_kSpringPanel.target.x = -pos_X;
        m_kSpringPanel.enabled = true;

        m_kSpringPanel.onFinished = onCenterFinish;
    }

    void setCenterOnChildActive(bool bActive) { 
        m_kGrid.GetComponent<UICenterOnChild>().enabled = bActive;
    }

    void onCenterFinish() {
        m_kDragContent.enabled = true;
        setCenterOnChildActive(true);
        m_kSpringPanel.onFinished = null;
    }

    float m_fTimeTick = 0;
	// Update is called once per frame
	void Update () {
        if (m_kCardShowSpot == null)
            return;

        m_fTimeTick += Time.deltaTime;
        // Updates the indicator every 0.3 seconds rather than every frame.
        if (m_fTimeTick >= 0.3f) { 
            m_kCardShowSpot.SetChecked(GetCurrentIndex());
            m_fTimeTick = 0;
        }
	}

    public int GetCurrentIndex()
    {
        Vector3 v3 = m_kSpringPanel.transform.localPosition;
        // Picks the card nearest in x to the negated panel offset; on a tie the lower index wins.
        float pos = -v3.x;
        int nIndex = 0;
        float fMin = 100000;

        for (int i = 0; i < m_arrCard.Count; ++i) {
            float dis = Mathf.Abs(m_arrCard[i].transform.localPosition.x - pos);
            if (dis < fMin) {
                fMin = dis;
                nIndex = i;
            }
        }

        return nIndex;
    }

}
