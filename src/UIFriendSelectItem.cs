/*
 * Shows one friend row in a selection list: the name, the card, an optional skill line, a portrait
 * and a power title, and it can also show add and refuse buttons. The owning UIFriendSelectPanel
 * calls Init once to set the row's slot index and whether the add button shows. It then calls
 * SetData for each friend. The select button reports the stored player ID and slot back to the
 * panel, and the add and refuse buttons send requests to the friend system for that ID. On a Kakao
 * build, Start also adds a label with the friend's Kakao nickname.
 */
using ProtoBuf;
using sanguoprotocol;
using UnityEngine;

public class UIFriendSelectItem : MonoBehaviour
{
    /// <summary>
    /// Owning panel; it stays null until Init runs, and then the select button does nothing.
    /// </summary>
    private UIFriendSelectPanel m_kPanel;
    private int m_iIndex;
    private bool m_bShowAddBtn;
    /// <summary>
    /// Stays 0 until SetData gets past its card lookup and portrait setup; the add and refuse
    /// buttons ignore 0.
    /// </summary>
    private int m_iPlayerID;
    public UILabel m_kLabPlayerName;
    public UILabel m_kLabZhanliLevel;
    public UILabel m_kLabCardName;
    private UIPortraitById m_kHead;
    public GameObject m_kBtnAdd;
    public GameObject m_kBtnRefuse;
    public UISprite m_kSprSelect;
    public UITexture m_kTexHead;
    public GameObject m_kBtnChick;
    private UILabel m_kKakaoName;
    /// <summary>
    /// Last head texture name that SetData used; a change in it hides m_kTexHead.
    /// </summary>
    private string m_strTextureHead = string.Empty;

    /// <summary>
    /// Start runs once, before this object's first frame. AddItem activates the row and calls
    /// SetData in the same call, so the Kakao lookup below uses the ID from that first SetData, and
    /// later SetData calls don't refresh it.
    /// </summary>
    private void Start()
    {
        if (CSVUtility.IsKakao())
        {
            Friend_KK fDataKK = Singleton<SYSFriendSystemKK>.Instance().GetFriendAccountByPid(this.m_iPlayerID);
            if (fDataKK != null)
            {
                // Clones the power label as a sibling so the nickname label copies its font and
                // style.
                this.m_kKakaoName = NGUITools.AddChild(this.m_kLabZhanliLevel.transform.parent.gameObject, this.m_kLabZhanliLevel.gameObject).GetComponent<UILabel>();
                Vector3 localPosition = this.m_kLabZhanliLevel.transform.localPosition;
                this.m_kKakaoName.transform.localPosition = localPosition;
                this.m_kKakaoName.transform.localScale = this.m_kLabZhanliLevel.transform.localScale;
                this.m_kKakaoName.text = ConstString.UI_KAKAOSELECT_KAKAO + fDataKK.nickname;
                // The nickname takes the power label's old position, and the power label moves 30
                // units down below it.
                localPosition.y -= 30f;
                this.m_kLabZhanliLevel.transform.localPosition = localPosition;
            }
        }
        UIEventListener.Get(this.m_kBtnChick).onClick += new UIEventListener.VoidDelegate(this.OnBtnSelectClick);
        UIEventListener.Get(this.m_kBtnAdd).onClick += new UIEventListener.VoidDelegate(this.OnBtnAddClick);
        // The refuse button is optional in the prefab; when present, it also shortens the skill
        // text in SetData.
        if (this.m_kBtnRefuse != null)
        {
            UIEventListener.Get(this.m_kBtnRefuse).onClick += new UIEventListener.VoidDelegate(this.OnBtnRefuse);
        }
    }

    public void Init(UIFriendSelectPanel rPanel, int iIndex, bool bShowAddBtn)
    {
        this.m_kPanel = rPanel;
        this.m_iIndex = iIndex;
        this.m_bShowAddBtn = bShowAddBtn;
        this.m_kBtnAdd.SetActive(bShowAddBtn);
    }

    public void SetData(FriendData rData)
    {
        // Cleared first, so a null friend or an unknown card leaves the row with no player, and
        // the add and refuse buttons do nothing.
        this.m_iPlayerID = 0;
        if (rData == null)
        {
            return;
        }
        this.m_kLabPlayerName.text = rData.strName;
        CSVCard.Item dataById = CSVCard.Instance().GetItem(rData.iCardID);
        if (dataById == null)
        {
            return;
        }
        // The bracketed tags are NGUI color markup; they color only the prefix, and the card name
        // after it keeps the default color.
        this.m_kLabCardName.text = "[fedc6f]" + ConstString.CharInfContent24 + "[-]" + dataById.strName;
        SYSBattleSystem.CSVSkillItem skill = Singleton<SYSBattleSystem>.Instance().GetCSVSkill(rData.iSkill);
        if (skill != null)
        {
            // With a refuse button, only the skill name is added; otherwise the skill's brief text
            // goes on a third line.
            if (this.m_kBtnRefuse != null)
            {
                this.m_kLabCardName.text = this.m_kLabCardName.text + "\n" + string.Format(ConstString.FriendTroopSkillDesFormat, ConstString.FriendSkill, skill.strName);
            }
            else
            {
                this.m_kLabCardName.text = string.Concat(new string[]
                {
                    this.m_kLabCardName.text,
                    "\n",
                    string.Format(ConstString.FriendTroopSkillDesFormat, ConstString.FriendSkill, skill.strName),
                    "\n",
                    skill.strBrife
                });
            }
        }
        // The portrait is made on the first SetData and reused afterwards, placed at a fixed
        // offset to the left of the row.
        if (this.m_kHead == null)
        {
            this.m_kHead = UICardFactory.GetUIPortraitById();
            this.m_kHead.transform.parent = base.gameObject.transform;
            this.m_kHead.transform.localScale = new Vector3(1f, 1f, 1f);
            this.m_kHead.transform.localPosition = new Vector3(-305f, 0f, -5f);
        }
        this.m_kHead.SetId(rData.iCardID);
        this.m_kHead.gameObject.SetActive(true);
        // The top-list effect turns on only for rank type 100 with rank number 1.
        if (rData.iRankType >= 0 && rData.iRankType == 100 && rData.iRankNum == 1)
        {
            UIPortrait component = this.m_kHead.GetComponent<UIPortrait>();
            if (component == null)
            {
                return;
            }
            component.SetTopListFx(true);
        }
        this.m_iPlayerID = rData.iPlayerID;
        // An empty title from the info system clears the label instead of showing the prefix
        // alone.
        if (SYSInfoSystem.Instance().GetZhanliTitle(rData.iZhanli) != string.Empty)
        {
            this.m_kLabZhanliLevel.text = "[fedc6f]" + ConstString.UI_Friend_ZhanliLv + "[-]" + SYSInfoSystem.Instance().GetZhanliTitle(rData.iZhanli);
        }
        else
        {
            this.m_kLabZhanliLevel.text = string.Empty;
        }
        string headTexString = this.GetHeadTexString(rData.iCharType);
        // Hides the head texture only when the character type's texture name differs from the last
        // one used.
        if (this.m_strTextureHead != headTexString)
        {
            this.m_strTextureHead = headTexString;
            this.m_kTexHead.gameObject.SetActive(false);
        }
        // Keeps x and y from the grid and sets the depth to -15.
        base.gameObject.transform.localPosition = new Vector3(base.gameObject.transform.localPosition.x, base.gameObject.transform.localPosition.y, -15f);
    }

    private string GetHeadTexString(int iCharType)
    {
        string charBigTexName = SYSInfoSystem.Instance().GetCharBigTexName(iCharType);
        return charBigTexName;
    }

    private void OnBtnSelectClick(GameObject go)
    {
        // Passes the slot index, so the panel highlights the slot and not the player.
        if (this.m_kPanel != null)
        {
            this.m_kPanel.SetSelectFriend(this.m_iPlayerID, this.m_iIndex);
        }
    }

    private void OnBtnAddClick(GameObject go)
    {
        if (this.m_iPlayerID > 0)
        {
            Singleton<SYSFriendSystem>.Instance().ReqConfirmAddFriend(this.m_iPlayerID);
        }
    }

    private void OnBtnRefuse(GameObject go)
    {
        if (this.m_iPlayerID > 0)
        {
            Singleton<SYSFriendSystem>.Instance().ReqRefuseFriend(this.m_iPlayerID);
        }
    }

    public void SetSelectData(bool bSelect)
    {
        if (bSelect)
        {
            // Swaps the background sprite between the selected and unselected looks.
            this.m_kSprSelect.spriteName = "friend_btm_bg_03";
        }
        else
        {
            this.m_kSprSelect.spriteName = "friend_btm_bg_04";
        }
    }
}
