/*
 * Places and fills one city's label on the guild war map. SetData picks the layout. In normal
 * view, side-dependent world positions are projected into UI space through the parent UIRoot; in
 * global view, fixed local positions are used. Update refreshes the label each frame. In normal
 * view, it shows the name only inside a camera-depth band, rewrites the player count when the
 * battle dirty counter changes, and draws the conquest bar. In global view, it shows
 * red-versus-blue counts.
 */
using UnityEngine;

public class UIGuildWarCityNameItem : MonoBehaviour
{
    public int m_iID=0;
    /// <summary>
    /// Normal-view arrays are indexed by m_iViewRed (0 or 1); the global view uses only index 0.
    /// </summary>
    public Vector3[] m_kGloblePos;
    public Vector3[] m_kNormalPos;
    public Vector3 m_kScaleGloble;
    public Vector3 m_kScaleNormal;
    public GameObject m_kNameNode;
    public GameObject m_kSliderNode;
    public Vector3[] m_kBarNormalPos;
    public GameObject m_kDescNode;
    public UILabel m_kLabDesc;
    public UILabel m_kLabGlobeDesc;
    public UILabel m_kArrow;
    public GameObject m_kHeadNode;
    public UITexture m_kTexHead;
    public UISprite m_kSlideBar;
    /// <summary>
    /// Per-side camera z limits; either one may be the larger.
    /// </summary>
    public float[] m_kRangeZ1;
    public float[] m_kRangeZ2;
    private bool m_bNormal;
    private bool m_bMySide;
    private int m_iViewRed = 0;
    private UIRoot m_kRoot;
    /// <summary>
    /// Starts at -1, so the first Update with building data rewrites the label unless the dirty
    /// counter is also -1.
    /// </summary>
    private int m_iDirty = -1;

    /// <summary>
    /// Walks up the parents until one has a UIRoot; the assignment inside the condition stores it.
    /// m_kRoot stays null if no parent has one.
    /// </summary>
    private void InitRoot()
    {
        Transform parent = this.transform.parent;
        while (parent != null && !((m_kRoot = parent.GetComponent<UIRoot>()) != null))
        {
            parent = parent.parent;
        }
    }

    public void SetData(bool bNormol)
    {
        // Recomputed on every call: 1 when the player's side is blue, otherwise 0.
        m_iViewRed = (Singleton<SYSGuildAndGlobleInterface>.Instance().GetMySide()==EGuildType.EGT_BLUE)?1:0;
        m_bNormal = bNormol;
        if(m_bNormal)
        {
            if(m_kRoot==null)
            {
                InitRoot();
            }
            Vector3 pos = m_kRoot.TransformToUIPos(Camera.main, m_kNormalPos[m_iViewRed]);
            // Zeroing z keeps the projected label on the UI plane.
            pos.z = 0f;
            m_kNameNode.transform.localPosition = pos;
            pos = m_kRoot.TransformToUIPos(Camera.main, m_kBarNormalPos[m_iViewRed]);
            pos.z = 0f;
            m_kSliderNode.transform.localPosition=pos;
            m_kNameNode.transform.localScale = m_kScaleNormal;
            m_kDescNode.SetActive(true);
        }
        else
        {
            m_kNameNode.transform.localPosition = m_kGloblePos[0];
            m_kNameNode.transform.localScale = m_kScaleGloble;

            m_kDescNode.SetActive(false);
            m_kNameNode.SetActive(true);
        }
    }

    void Awake()
    {
        // Loads the local player's avatar into the head texture, which Update shows only on the
        // city the player is in.
        int HeadID = PlayerData.Instance().GetCharAvatarID();
        string strHeadPic = SYSInfoSystem.Instance().GetHeadSprite(HeadID);
        string spName = "Players/" + strHeadPic;
        RenderUtility.LoadUITexture(m_kTexHead, spName, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
    }
    // Update is called once per frame
    void Update()
    {
        if(m_bNormal)
        {
            m_kLabGlobeDesc.gameObject.SetActive(false);
            float z = Camera.main.transform.localPosition.z;
            // The name is visible while z lies strictly between the two limits, in either order.
            // With limits -10 and -30, z = -20 shows it and z = -5 hides it.
            m_kNameNode.SetActive((z > m_kRangeZ1[m_iViewRed] && z < m_kRangeZ2[m_iViewRed]) || (z < m_kRangeZ1[m_iViewRed] && z > m_kRangeZ2[m_iViewRed]));

            T_SYSBuildingData BuildingData = Singleton<SYSGuildAndGlobleInterface>.Instance().GetBuildingData(m_iID);
            if (BuildingData != null)
            {
                // 争夺据点显示差分
                if (m_iDirty != Singleton<SYSGuildAndGlobleInterface>.Instance().GetBattleDirty())
                {
                    m_iDirty = Singleton<SYSGuildAndGlobleInterface>.Instance().GetBattleDirty();
                    int iPlayerCount = 0;
                    // Counts players on the owner's side: the blue count if the owner is the blue
                    // ID, otherwise the red count.
                    if (BuildingData.m_iOwnerID == BuildingData.m_iIDBlue)
                    {
                        iPlayerCount = BuildingData.m_iGuildPlayerCountBlue;
                    }
                    else
                    {
                        iPlayerCount = BuildingData.m_iGuildPlayerCountRed;
                    }
                    // In stage 1, this shows count over capacity from the guild or global building
                    // table, such as "3/5"; a missing row or a capacity of 0 shows only the count.
                    if (Singleton<SYSGuildAndGlobleInterface>.Instance().GetStageFlag(EBattleSytem.EVT_None) == 1)
                    {
                        int iCount = 0;
                        if (Singleton<SYSGuildAndGlobleInterface>.Instance().isInGuildBattle)
                        {
                            CSVGuildWarBuildings.Item guildBuild = CSVGuildWarBuildings.Instance().GetItem(m_iID);
                            if (guildBuild != null)
                            {
                                iCount = guildBuild.nMemCount;
                            }
                        }
                        else
                        {
                            CSVGlobalWarBuildings.Item guildBuild = CSVGlobalWarBuildings.Instance().GetItem(m_iID);
                            if (guildBuild != null)
                            {
                                iCount = guildBuild.nMemCount;
                            }
                        }

                        if (iCount != 0)
                        {
                            m_kLabDesc.text = iPlayerCount.ToString() + "/" + iCount;
                        }
                        else
                        {
                            m_kLabDesc.text = iPlayerCount.ToString();
                        }
                    }
                    else
                    {
                        m_kLabDesc.text =iPlayerCount.ToString();
                    }

                    m_kLabDesc.effectStyle = UILabel.Effect.Outline;
                    m_kHeadNode.SetActive(Singleton<SYSGuildAndGlobleInterface>.Instance().GetMyCityID() == m_iID);
                }

                // In state 2, the bar shrinks linearly from the last reported percent at the given
                // speed per second, and is clamped at 0. For example, 0.8 - 2 s × 0.1 = 0.6. When
                // the owner is not red, the fill is inverted to 0.4 and the arrow flips.
                if (BuildingData.m_iState == 2)
                {
                    float percent = BuildingData.m_fConquereLeftPercent - (Time.time - BuildingData.m_fConquereTime) * BuildingData.m_fConquerePercentSpeed;
                    if (percent < 0f)
                    {
                        percent = 0f;
                    }

                    m_kArrow.text = "<<<";
                    if (BuildingData.m_iOwnerID != BuildingData.m_iIDRed)
                    {
                        percent = 1f - percent;
                        m_kArrow.text = ">>>";
                    }
                    m_kSlideBar.fillAmount = percent;
                    m_kSliderNode.SetActive(true);
                }
                else
                {
                    m_kSliderNode.SetActive(false);
                }
            }
            else
            {
                // Without building data, both the bar and the description are hidden.
                m_kSliderNode.SetActive(false);
                m_kDescNode.SetActive(false);
            }
        }
        else
        {
            m_kLabGlobeDesc.gameObject.SetActive(true);
            T_SYSBuildingData pInBuildingData = Singleton<SYSGuildAndGlobleInterface>.Instance().GetBuildingData(m_iID);
            if (pInBuildingData != null)
            {
                // Shows the red count versus the blue count in colour; when both are 0, the label
                // is cleared and hidden.
                m_kLabGlobeDesc.text = string.Format("[f64848]{0}[-]vs[3c9fff]{1}[-]",pInBuildingData.m_iGuildPlayerCountRed, pInBuildingData.m_iGuildPlayerCountBlue);
                m_kLabGlobeDesc.gameObject.SetActive(true);
                if (pInBuildingData.m_iGuildPlayerCountRed == 0 && pInBuildingData.m_iGuildPlayerCountBlue == 0)
                {
                    m_kLabGlobeDesc.text = string.Empty;
                    m_kLabGlobeDesc.gameObject.SetActive(false);
                }
                m_kLabGlobeDesc.effectStyle = UILabel.Effect.Shadow;
            }
            m_kSliderNode.SetActive(false);
        }
    }
}
