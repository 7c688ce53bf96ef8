/*
 * Shows one warrior's name, HP bar and optional top-three rank badge beside a cup-country battle,
 * sliding in from the side of the warrior's team. SetData binds the warrior and caches its max HP,
 * and until it is called Update does nothing. Each frame Update polls the warrior's current HP to
 * set the bar fill and, on the first frame at zero or below, plays the death effect once. SetPos
 * works out the slot and the hidden start position from the side and index and loads them into the
 * tween, so it has to run before PlayTween starts the slide.
 */
using UnityEngine;

public class UICupCountryHPPrecentItem : MonoBehaviour
{
    public UILabel m_kLabName;
    public UISprite m_kSprHP;
    public UITexture m_kTexRank;

    public TweenPosition m_kTwePosition;

    public GameObject m_kFxDead;

    /// <summary>
    /// Null until SetData runs; Update returns early while it is null.
    /// </summary>
    private CupCountryBattleWarrior m_kWarrior;
    private ESide m_eSide;

    /// <summary>
    /// Read once in SetData and used as the divisor for the HP fill each frame.
    /// </summary>
    private int m_nMaxHP;

    /// <summary>
    /// Vertical step between rows: each index moves the item 35 units down.
    /// </summary>
    private Vector3 m_vOffsetPos = new Vector3(0, 35, 0);

    private Vector3 m_vShowPos;
    private Vector3 m_vHidePos;

    /// <summary>
    /// Latches the death effect so it fires once per SetData, which resets it.
    /// </summary>
    private bool bDead = false;
	
	// Update is called once per frame
	void Update () {

        if (m_kWarrior == null)
        {
            return;
        }

        _updateHP();
	}



    // 數據部分
    public void SetData(ESide side, CupCountryBattleWarrior data)
    {
        m_kWarrior = data;
        m_eSide = side;
        m_nMaxHP = m_kWarrior.GetWarriorData().m_nMaxBingli;
        m_kLabName.text = Singleton<SYSCupCountrySystem>.Instance().GetCreatureName(m_kWarrior.GetWarriorData().m_playerId, (int)m_eSide, (int)m_kWarrior.GetWarriorMiliType(), m_kWarrior.GetIndex());

        if (SYSServerSystem.Instance().BeConnectLan)
        {
            // The debug suffix shows bingli as it was at SetData time and is not refreshed by
            // Update.
            m_kLabName.text += " debug:" + m_kWarrior.GetWarriorData().m_nBingli.ToString();
        }

        bDead = false;
        HideFx();
        gameObject.SetActive(true);

    }

    void _updateHP()
    {
        int nCurHp = m_kWarrior.GetWarriorData().m_nBingli;

        // Fill is current over max, e.g. 300 of 1200 gives 0.25.
        m_kSprHP.fillAmount = ((float)nCurHp / (float)m_nMaxHP);

        if (nCurHp <= 0)
        {
            // The effect is hidden first so it restarts cleanly, then Invoke switches it off one
            // second later through HideFx.
            if (!bDead)
            {
                HideFx();
                m_kFxDead.SetActive(true);
                bDead = true;
                Invoke("HideFx", 1.0f);

            }
            // Set every frame while HP is at or below zero, so the name stays a dark gray (20/255
            // per channel) until HP rises again.
            m_kLabName.color = new Color(20.0f / 255.0f, 20.0f / 255.0f, 20.0f / 255.0f);
        }
        else
        {
            m_kLabName.color = Color.white;
        }
    }

    void HideFx()
    {
        m_kFxDead.SetActive(false);
    }

    // 位置

    public CupCountryBattleWarrior GetWarrior()
    {
        return m_kWarrior;
    }

    public void SetPos(int nIndex, ESide eSide)
    {
        switch (eSide)
        {
            case ESide.ES_Attacker:
            {
                // Attacker rows sit left and start 300 units further left. Index 2 gives
                // (-385,135,-1) - (0,70,0) = show (-385,65,-1), then hide (-685,65,-1).
                m_vHidePos = new Vector3(-385.0f, 135.0f, -1f);
                m_vHidePos -= (m_vOffsetPos * nIndex);
                m_vShowPos = m_vHidePos;
                m_vHidePos -= new Vector3(300.0f, 0, 0);

                // The item jumps to the hidden spot at once, and the tween runs from there to the
                // show spot.
                gameObject.transform.localPosition = m_vHidePos;
                m_kTwePosition.from = gameObject.transform.localPosition;
                m_kTwePosition.to = m_vShowPos;

                m_kLabName.pivot = UIWidget.Pivot.Left;
                m_kLabName.transform.localPosition = new Vector3(-45, 0, 0);

                m_kSprHP.pivot = UIWidget.Pivot.Left;
                m_kSprHP.transform.localPosition = new Vector3(-45, -13, 0);
                // Attacker bars are anchored left and fill normally. Defender bars are anchored
                // right and inverted, so they mirror each other.
                m_kSprHP.invert = false;
                m_kTexRank.transform.localPosition = new Vector3(-65, 0, 0);
            }
            break;

            default:
            {
                // Defender rows sit right and start 300 units further right. Index 1 gives show
                // (335,100,-1) and hide (635,100,-1).
                m_vHidePos = new Vector3(335.0f, 135.0f, -1f);
                m_vHidePos -= (m_vOffsetPos * nIndex);
                m_vShowPos = m_vHidePos;
                m_vHidePos += new Vector3(300.0f, 0, 0);
                gameObject.transform.localPosition = m_vHidePos;
                m_kTwePosition.from = gameObject.transform.localPosition;
                m_kTwePosition.to = m_vShowPos;

                m_kLabName.pivot = UIWidget.Pivot.Right;
                m_kLabName.transform.localPosition = new Vector3(85, 0, 0);

                m_kSprHP.pivot = UIWidget.Pivot.Right;
                m_kSprHP.transform.localPosition = new Vector3(85, -13, 0);
                m_kSprHP.invert = true;
                m_kTexRank.transform.localPosition = new Vector3(105.0f, 0, 0);
            }
            break;
        }
        // 戰力TOP3有軍銜標示
        if (nIndex < 3)
        {
            switch (nIndex)
            {
                case 0:
                    RenderUtility.LoadUITexture(m_kTexRank, "UI/Ranking/Badge_11", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                    break;

                case 1:
                    RenderUtility.LoadUITexture(m_kTexRank, "UI/Ranking/Badge_12", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED); 
                    break;

                case 2:
                    RenderUtility.LoadUITexture(m_kTexRank, "UI/Ranking/Badge_13", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                    break;
            }
            // Indexes 0 to 2 each load their own badge texture. Any higher index hides the badge.
            m_kTexRank.gameObject.SetActive(true);
        }
        else
        {
            m_kTexRank.gameObject.SetActive(false);
        }
    }

    public void PlayTween()
    {
        if (m_kTwePosition == null)
        {
            return;
        }

        m_kTwePosition.Play(true);

    }
}
