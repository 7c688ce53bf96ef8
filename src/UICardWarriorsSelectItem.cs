/*
 * Draws one training type slot of a card: portrait, name, level, attribute bonuses and
 * description, in one of three states shown by tint and effects. SetData reads the card's level in
 * the given slot and the tech row for that level, using level 1 when the slot is at 0. It then
 * picks a state: not reached (grey with the lock effect), reached but not the card's active type
 * (grey, with the open effect once after an unlock message), or active (full colour with the using
 * effect and sound). A tap passes the stored row to the operation panel's detail view.
 */
using sanguoprotocol;
using UnityEngine;

public class UICardWarriorsSelectItem : MonoBehaviour
{
    public UICardWarriorsOpreation m_kMainUI;

    public UILabel m_kLabWarriroName;

    public UILabel m_kLabWarriorLevel;

    public UILabel m_kLabWuli;

    public UILabel m_kLabZhili;

    public UILabel m_kLabBingli;

    public UILabel m_kLabWarriorDesc;

    public UnityEngine.GameObject m_kObjAttr;

    public UITexture m_kTexWarrior;

    public UnityEngine.GameObject m_kFxLock;

    public UnityEngine.GameObject m_kFxOpen;

    public UnityEngine.GameObject m_kFxUsing;

    private int m_nGuid = SYSCardSystem.INVALID_GUID;

    /// <summary>
    /// Set by the unlock broadcast and cleared once the open effect has played.
    /// </summary>
    private bool bLocked = false;

    private CSVSoldireTech.Item m_kItem;

    private void Awake()
    {
        MessageHelper.AddListener(MessageName.MN_UnLockWarrior,OnUnLockWarrior);
    }

    private void OnDestroy()
    {
        MessageHelper.RemoveListener(MessageName.MN_UnLockWarrior, OnUnLockWarrior);
    }

    /// <summary>
    /// Marks a pending unlock: the next refresh of a reached but inactive type plays the open
    /// effect once.
    /// </summary>
    private void OnUnLockWarrior()
    {
        this.bLocked = true;
    }


    public void SetData(int nType, int nGuid, int nIndex)
    {
        if (nGuid == SYSCardSystem.INVALID_GUID)
        {
            return;
        }

        m_nGuid = nGuid;

        // All effects start off so a reused slot carries none over.
        m_kFxLock.SetActive(false);
        m_kFxOpen.SetActive(false);
        m_kFxUsing.SetActive(false);

        int nWarriorLevel = Singleton<SysTrainingWarrior>.Instance().GetCardWarriorAdvLevel(m_nGuid, nIndex);

        CSVSoldireTech.Item item = null;
        // Level 0 means the slot is not reached; the level-1 row is shown as a preview.
        if (nWarriorLevel == 0)
        {
            item = Singleton<SysTrainingWarrior>.Instance().GetTrainingTechCSVItem(nType, 1);
        }
        else
        {
            item = Singleton<SysTrainingWarrior>.Instance().GetTrainingTechCSVItem(nType, nWarriorLevel);
        }

        if (item == null)
        {
            return;
        }

        m_kItem = item;

        this.m_kLabWarriroName.text = m_kItem.strName;
        this.m_kLabWarriorLevel.text = m_kItem.nLevel.ToString();
        this.m_kLabWuli.text = "+" + m_kItem.nWuli.ToString() + "%";
        this.m_kLabZhili.text = "+" + m_kItem.nZhili.ToString() + "%";
        this.m_kLabBingli.text = "+" + m_kItem.nBing.ToString() + "%";

        this.m_kLabWarriorDesc.text = m_kItem.strWarriorDesc;



        RenderUtility.LoadUITexture(m_kTexWarrior, item.strTexName, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);

        m_kTexWarrior.MakePixelPerfect();

        // Only textures wider than 256 are rescaled; smaller ones keep their pixel-perfect size.
        if (m_kTexWarrior.transform.localScale.x > 256)
        {
            m_kTexWarrior.transform.localScale = new Vector3(450, 450, 1);
        }

        // A slot at level 0 shows the level-1 row, and 0 is below any row level of 1 or more, so
        // it takes the locked branch.
        if (nWarriorLevel >= m_kItem.nLevel)
        {
            // Only the slot whose type matches the card's active type gets full colour and the
            // using effect.
            int nCurTechType = Singleton<SysTrainingWarrior>.Instance().GetCardTrainingAdvTechType(m_nGuid);
            m_kLabWarriorLevel.gameObject.SetActive(true);
            if (nCurTechType != m_kItem.nType)
            {
                if (bLocked)
                {
                    m_kTexWarrior.color = new UnityEngine.Color(0.5f,0.5f,0.5f);
                    m_kFxLock.SetActive(false);
                    m_kFxOpen.SetActive(true);
                    m_kFxUsing.SetActive(false);

                    // Sounds play only while the operation panel is active, so redraws while it is
                    // hidden stay silent.
                    if (m_kMainUI.gameObject.activeSelf)
                    {
                        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Use_Once, "UIAudio/Training/UnLockWarrior", false);
                    }
                   

                    bLocked = false;
                }
                else
                {
                    m_kTexWarrior.color = new UnityEngine.Color(0.5f, 0.5f, 0.5f);
                    m_kFxLock.SetActive(false);
                    m_kFxOpen.SetActive(false);
                    m_kFxUsing.SetActive(false);

                    
                }

                
            }
            else
            {
                m_kTexWarrior.color = new UnityEngine.Color(1, 1, 1);

                m_kFxLock.SetActive(false);
                m_kFxOpen.SetActive(false);
                m_kFxUsing.SetActive(true);

                if (m_kMainUI.gameObject.activeSelf)
                {
                    AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Use_Once, "UIAudio/Training/Using", false);
                }

                m_kLabWarriorDesc.gameObject.SetActive(true);
            }
        }
        else
        {
            m_kTexWarrior.color = new UnityEngine.Color(0.5f, 0.5f, 0.5f);

            m_kFxLock.SetActive(true);
            m_kFxOpen.SetActive(false);
            m_kFxUsing.SetActive(false);

            m_kLabWarriorDesc.gameObject.SetActive(true);
            m_kLabWarriorLevel.gameObject.SetActive(false);
        }

        m_kObjAttr.gameObject.SetActive(false);
        base.gameObject.SetActive(true);
    }

    void HideLock()
    {
        m_kFxLock.SetActive(false);
    }
    /// <summary>
    /// Sends the row from the last successful SetData. Before that it is null, which the detail
    /// panel's SetData ignores.
    /// </summary>
    public void OnClick()
    {
        this.m_kMainUI.SelectWarrior(m_kItem);
    }
}
