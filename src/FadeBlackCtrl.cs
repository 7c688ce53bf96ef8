using UnityEngine;

/// <summary>
/// Darkens and lightens a battle unit while a skill is shown: the unit listens for the
/// MN_ObjectFadeBlack broadcast while it receives fade messages, and SetFadeType applies one
/// operation to it alone. Darkening and lightening run over m_fFadeTime seconds on the colour of
/// its renderers' materials; a bright unit takes its normal colour at once and keeps it.
/// </summary>
public class FadeBlackCtrl : MonoBehaviour
{
    public enum FadeOP
    {
        FS_NONE,
        FS_NORMAL_TO_DARK,
        FS_DARK_TO_NORMAL,
        FS_BRIGHT,
    }

    public Color m_kNormalColor = Color.white;
    public Color m_kDarkColor = new Color(0.3f, 0.3f, 0.3f, 1f);
    public float m_fFadeTime = 0.3f;

    private bool m_bRecvFadeMSG = true;
    private FadeOP m_eFadeOP = FadeOP.FS_NONE;
    private float m_fFactor = 0f;       // 0 normal, 1 dark

    /// <summary>
    /// How the targets of a skill are shown while it plays: a caster stays lit (FS_BRIGHT), the
    /// targets of a skill in the skill table come back from the dark (FS_DARK_TO_NORMAL); an
    /// unknown skill changes nothing.
    /// </summary>
    public static FadeOP GetFadeTypeBySkillID(int nSkillID, bool bCaster)
    {
        if (bCaster)
        {
            return FadeOP.FS_BRIGHT;
        }
        if (CSVSkill.Instance().GetItem(nSkillID) == null)
        {
            return FadeOP.FS_NONE;
        }
        return FadeOP.FS_DARK_TO_NORMAL;
    }

    public bool IsRecvFadeMSG()
    {
        return m_bRecvFadeMSG;
    }

    /// <summary>
    /// Whether the broadcast fade operations reach this unit.
    /// </summary>
    public void SetRecvFadeMSG(bool bRecv)
    {
        m_bRecvFadeMSG = bRecv;
    }

    public FadeOP GetFadeType()
    {
        return m_eFadeOP;
    }

    public void SetFadeType(FadeOP eFadeOP)
    {
        if (!enabled)
        {
            return;
        }
        m_eFadeOP = eFadeOP;
        if (eFadeOP == FadeOP.FS_BRIGHT)
        {
            m_fFactor = 0f;
            ApplyColor();
        }
    }

    void OnEnable()
    {
        MessageHelper.AddListener<FadeOP>(MessageName.MN_ObjectFadeBlack, OnObjectFadeBlack);
    }

    void OnDisable()
    {
        MessageHelper.RemoveListener<FadeOP>(MessageName.MN_ObjectFadeBlack, OnObjectFadeBlack);
        m_eFadeOP = FadeOP.FS_NONE;
        m_fFactor = 0f;
        ApplyColor();
    }

    private void OnObjectFadeBlack(FadeOP eFadeOP)
    {
        if (m_bRecvFadeMSG)
        {
            SetFadeType(eFadeOP);
        }
    }

    void Update()
    {
        float fStep = (m_fFadeTime > 0f) ? Time.deltaTime / m_fFadeTime : 1f;
        switch (m_eFadeOP)
        {
            case FadeOP.FS_NORMAL_TO_DARK:
                if (m_fFactor < 1f)
                {
                    m_fFactor = Mathf.Min(1f, m_fFactor + fStep);
                    ApplyColor();
                }
                break;
            case FadeOP.FS_DARK_TO_NORMAL:
                if (m_fFactor > 0f)
                {
                    m_fFactor = Mathf.Max(0f, m_fFactor - fStep);
                    ApplyColor();
                }
                break;
            default:
                break;
        }
    }

    private void ApplyColor()
    {
        Color kColor = Color.Lerp(m_kNormalColor, m_kDarkColor, m_fFactor);
        foreach (Renderer kRenderer in GetComponentsInChildren<Renderer>())
        {
            if (kRenderer.material != null)
            {
                kRenderer.material.color = kColor;
            }
        }
    }
}
