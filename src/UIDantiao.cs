/*
 * A small state machine driven by Update. Show and Hide set the step and restart the timer. Update
 * adds up the frame time and, once the step's duration is reached, sets the step back to None
 * before it broadcasts, so each message goes out once. Generals are looked up by global id in the
 * current battlefield.
 */
using UnityEngine;

/// <summary>
/// Duel between two generals in battle. Show puts the two face to face (art and names) and, after
/// the opening of m_fShowTime seconds, broadcasts MN_BattlePKFinish so the battle plays the duel;
/// Hide shows the result for the caster (the loser killed or wounded) and, after m_fResultTime
/// seconds, broadcasts MN_BattlePKResultFinish and hides.
/// </summary>
public class UIDantiao : MonoBehaviour
{
    public UITexture m_kTexLeft;
    public UITexture m_kTexRight;
    public UILabel m_kLabLeftName;
    public UILabel m_kLabRightName;
    public GameObject m_kResultRoot;
    public UILabel m_kLabResult;
    public float m_fShowTime = 2f;
    public float m_fResultTime = 2f;

    /// <summary>
    /// While the step is None, Update does nothing, so the timer only runs after a Show or Hide.
    /// </summary>
    private enum EStep
    {
        None,
        Showing,
        Result,
    }

    private EStep m_eStep = EStep.None;
    private float m_fTime = 0f;

    public void Show(int nCasterGid, int nTargetGid)
    {
        SetWarrior(nCasterGid, m_kTexLeft, m_kLabLeftName);
        SetWarrior(nTargetGid, m_kTexRight, m_kLabRightName);
        if (m_kResultRoot != null)
        {
            m_kResultRoot.SetActive(false);
        }
        // Show leaves the object's active state alone, and Unity calls Update only on active
        // objects, so the opening timer runs only while the panel is shown.
        m_eStep = EStep.Showing;
        m_fTime = 0f;
    }

    public void Hide(int nCasterGid, PkResult eResult)
    {
        // Hide activates the object itself, so the result timer runs even if the panel was hidden.
        gameObject.SetActive(true);
        if (m_kResultRoot != null)
        {
            m_kResultRoot.SetActive(true);
        }
        if (m_kLabResult != null)
        {
            Warrior kCaster = GetWarrior(nCasterGid);
            string strName = (kCaster != null) ? kCaster.GetName() : string.Empty;
            // DAMAGED picks the one-die text; every other result shows the win text.
            string strResult = (eResult == PkResult.DAMAGED) ? ConstString.BattleResultOneDie : ConstString.BattleResultWin;
            m_kLabResult.text = strName + " " + strResult;
        }
        m_eStep = EStep.Result;
        m_fTime = 0f;
    }

    void Update()
    {
        if (m_eStep == EStep.None)
        {
            return;
        }
        // Time.deltaTime follows Time.timeScale, so with a time scale of 0 neither step ever ends.
        m_fTime += Time.deltaTime;
        if (m_eStep == EStep.Showing && m_fTime >= m_fShowTime)
        {
            m_eStep = EStep.None;
            MessageHelper.Broadcast(MessageName.MN_BattlePKFinish);
        }
        else if (m_eStep == EStep.Result && m_fTime >= m_fResultTime)
        {
            m_eStep = EStep.None;
            // The panel is hidden before the finish message is sent.
            gameObject.SetActive(false);
            MessageHelper.Broadcast(MessageName.MN_BattlePKResultFinish);
        }
    }

    private static Warrior GetWarrior(int nGid)
    {
        // Null when there is no battlefield or no warrior list; the lookup at the end can also
        // give null.
        Battlefield kField = Game.Instance().GetBattlefield();
        if (kField == null || kField.GetWarriors() == null)
        {
            return null;
        }
        return kField.GetWarriors().GetWarriorByGlobalID(nGid);
    }

    private static void SetWarrior(int nGid, UITexture kTex, UILabel kName)
    {
        Warrior kWarrior = GetWarrior(nGid);
        if (kWarrior == null)
        {
            // With no warrior found, the slot keeps the art and name of the previous duel.
            return;
        }
        if (kName != null)
        {
            kName.text = kWarrior.GetName();
        }
        if (kTex != null)
        {
            RenderUtility.LoadUITexture(kTex, kWarrior.GetCardTexture(), RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, RenderUtility.CARD_BIG_DEFAULT);
        }
    }
}
