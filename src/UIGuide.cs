using UnityEngine;

/// <summary>
/// The step-by-step guide that panels start through Game.GetGuide(): it puts the guide panel of
/// one guide type over the panel that asks, and tells the listeners when the player is through it.
/// A guide whose panel can't be shown counts as finished at once, so the flow that waits on it
/// goes on.
/// </summary>
public class UIGuide : MonoBehaviour
{
    public delegate void FinishGuide();
    public event FinishGuide m_kFinishGuide;

    UIPublicGuide m_kGuide = null;

    public void Show(GUIDE_TYPE eType, GameObject kParent)
    {
        Show((int)eType, kParent);
    }

    public void Show(int nType, GameObject kParent = null)
    {
        Close();
        GameObject kGo = ResourceMgr.LoadUIResources("UI/UI_PublicGuide_Prefab");
        if (kGo != null)
        {
            if (kParent != null)
            {
                kGo.transform.parent = kParent.transform;
            }
            m_kGuide = kGo.GetComponent<UIPublicGuide>();
        }
        if (m_kGuide == null)
        {
            if (kGo != null)
            {
                Destroy(kGo);
            }
            Finish();
            return;
        }
        m_kGuide.Init((GUIDE_TYPE)nType);
    }

    void Update()
    {
        // The guide panel hides itself after its last step has been sent to the server.
        if (m_kGuide != null && !m_kGuide.gameObject.activeSelf)
        {
            Close();
            Finish();
        }
    }

    void Close()
    {
        if (m_kGuide != null)
        {
            Destroy(m_kGuide.gameObject);
            m_kGuide = null;
        }
    }

    void Finish()
    {
        if (m_kFinishGuide != null)
        {
            m_kFinishGuide();
        }
    }
}
