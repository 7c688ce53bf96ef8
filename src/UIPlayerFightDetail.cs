/*
 * Runs a popup with one player's name, power, power title, head and warrior portraits, plus a kick
 * button. Fill sets the labels and looks up the player's info in the guild interface; if that info
 * is not there yet it sets m_bLoading, and Update polls each frame until the portraits can be
 * built. The kick button is checked in OnEnable, and a kick asks for confirmation, then sends the
 * kick and a city refresh.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPlayerFightDetail : MonoBehaviour
{
	public UILabel m_kName;
	public UILabel m_kZhanli;
    public UILabel m_kLevel;
	public UITexture m_kHead;
	public GameObject m_kClose;
	public GameObject[] m_kWarriors;
	public GameObject m_kKick;

    //阵图是否加载完毕
    private bool m_bLoading;

    /// <summary>
    /// Portraits are created once, one per m_kWarriors slot, and reused by later Fill calls.
    /// </summary>
    List<UIPortraitById> m_kPortraits = new List<UIPortraitById>();

    public int m_nPlayerID { get; private set; }

    void Start()
    {
        UIEventListener.Get(m_kClose).onClick += OnCloseClick;
        UIEventListener.Get(m_kKick).onClick += OnKick;
    }

    void OnEnable()
    {
        // The kick button shows only when the local title is not EGT_FreeMember, the stage is
        // enGS_Declare, the city id is neither 1 nor 12, and the shown player is not the local
        // player. It reads m_nPlayerID here, so Fill must run before the panel is activated for
        // the check to use the current player.
        if (Singleton<SYSGuildAndGlobleInterface>.Instance().GetTitleID() != (int)CGuildData.EGuildTitle.EGT_FreeMember &&
            Singleton<SYSGuildAndGlobleInterface>.Instance().GetStageFlag(EBattleSytem.EVT_None) == (uint)CBattleSystem.enWarStatus.enGS_Declare &&
            Singleton<SYSGuildAndGlobleInterface>.Instance().m_iCityID != 1 && Singleton<SYSGuildAndGlobleInterface>.Instance().m_iCityID != 12 && PlayerData.Instance().GetPlayerID() != m_nPlayerID)//主城不能踢   万圣节活动不能踢人
        {
            m_kKick.SetActive(true);
        }
        else 
        {
            m_kKick.SetActive(false);
        }
    }

    void Update()
    {
        //轮询是否有数据过来，只执行一次
        if (m_bLoading)
        {
            // Runs every frame until the player's info appears, then builds the portraits once and
            // clears the flag.
            PlayerInfo player = Singleton<SYSGuildAndGlobleInterface>.Instance().GetPlayer(m_nPlayerID);
            if (player != null)
            {
                RefreshHeads(player.csvids);

                m_bLoading = false;
            }
        }
    }

    void OnCloseClick(GameObject go)
    {
        gameObject.SetActive(false);
    }

    void KickPlayer()
    {
        // Sends the kick for this player in the current city, requests that city's player list
        // again, then closes the panel.
        Singleton<SYSGuildAndGlobleInterface>.Instance().ReqBattleWarActKick((uint)m_nPlayerID, (uint)Singleton<SYSGuildAndGlobleInterface>.Instance().m_iCityID);
        Singleton<SYSGuildAndGlobleInterface>.Instance().ReqGuildWarAct(Singleton<SYSGuildAndGlobleInterface>.Instance().m_iCityID); //踢人之后 刷新城池内的玩家列表
        gameObject.SetActive(false);
    }

    void OnKick(GameObject go)
    {
        // Acting on the local player is ignored even if the button were shown.
        if (PlayerData.Instance().GetPlayerID() == m_nPlayerID)
        {
            return;
        }

        // The confirm text is the format string filled with the shown name; KickPlayer is passed
        // as the confirm callback.
        Singleton<UIManager>.Instance().ShowConfirmAskUI(string.Format(ConstString.UI_GuildWar_MoveToHome, m_kName.text), KickPlayer, null);
    }

    void RefreshHeads(List<int> csvids)
    {
        if (csvids == null)
        {
            return;
        }

        // Portrait objects are made only on the first refresh, each parented under its warrior
        // slot.
        if (m_kPortraits.Count == 0)
        {
            for (int i = 0; i < m_kWarriors.Length; i++)
            {
                UIPortraitById player = UICardFactory.GetUIPortraitById();
                m_kPortraits.Add(player);
                UIManager.AddChild(m_kWarriors[i], player.gameObject);
            }
        }

        // Everything is hidden first, so slots beyond the new list stay empty: with five slots and
        // three ids, slots 3 and 4 stay hidden.
        foreach (UIPortraitById item in m_kPortraits)
        {
            item.gameObject.SetActive(false);
        }

        // Bounded by both counts, so ids beyond the slot count are dropped.
        for (int i = 0; i < m_kWarriors.Length && i < csvids.Count; i++)
        {
            m_kPortraits[i].SetId(csvids[i]);
            m_kPortraits[i].gameObject.SetActive(true);
        }
    }

    public void Fill(int pid, string name, int zhanli, int avatar)
    {
        m_nPlayerID = pid;
        m_kName.text = name;
        m_kZhanli.text = ConstString.CharInfContent15 + zhanli.ToString();

        string zhanliLevel = string.Empty;
        // The power value maps to a level through GetZhanliLevel, then to a title row; with no row
        // the title stays empty.
        CSVZhanliLevel.Item zhanLiLevelItem = CSVZhanliLevel.Instance().GetItem(SYSInfoSystem.Instance().GetZhanliLevel(zhanli));
        if (zhanLiLevelItem != null)
        {
            zhanliLevel = zhanLiLevelItem.strTitle;
        }

        m_kLevel.text = ConstString.UI_Arena_Adv_BattalLevel_Title + zhanliLevel;

        if (m_kHead != null)
        {
            RenderUtility.LoadUITexture(m_kHead, CSVUtility.GetHeadPath(avatar), RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, "UITexture/card_list/who");
        }

        // Cached info fills portraits now; otherwise m_bLoading makes Update retry each frame.
        PlayerInfo player = Singleton<SYSGuildAndGlobleInterface>.Instance().GetPlayer(m_nPlayerID);
        if (player != null)
        {
            RefreshHeads(player.csvids);

            m_bLoading = false;
        }
        else
        {
            m_bLoading = true;
        }
    }
}
