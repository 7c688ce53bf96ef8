/*
 * Renders one chat line for the main-screen chat list. SetData formats the message text, places an
 * optional emote icon over the label, measures the wrapped text's height and colours any attached
 * card or weapon name. UIMainChatPanel then stacks items using the height returned by GetOffset.
 * When a message carries attached items, a collider placed after the sender name is enabled.
 * Clicking it calls OnShowTip, which decodes the first attached item again and opens the matching
 * card or weapon tooltip.
 */
using System;
using System.IO;

using UnityEngine;
using ProtoBuf;

using sanguoprotocol;
//------------------------------------------------------------------------------
public class UIMainChatContentItem : MonoBehaviour
{
    public UIMainChatPanel  m_kPanelChat;       //主聊天框
    public UILabel          m_kLabContent;      //聊天文字
    public UITexture        m_kTexFaceIcon;     //表情
    public BoxCollider      m_kCollider;        
    private ChatMessage     m_kInfo;

    /// <summary>
    /// Vertical space this item takes in parent units; set by SetData and returned by GetOffset.
    /// </summary>
    public float            m_fOffsetY;
    Vector3 vHeadPos = new Vector3(-250, 0, -2);
    //////////////////////////////////////////////////////////////////////////
    void Start()
    {
        // The click handler is attached once; SetData only toggles the collider, so tips open only
        // for messages with attached items.
        UIEventListener.Get(m_kCollider.gameObject).onClick += OnShowTip;
    }
    /** 
     * @brief 设置数据
     * 
     * @param rChatInfo.
     */
    public void SetData(ChatMessage rChatInfo)
    {
        // Label and emote are cleared before the null and empty checks so a reused item shows no
        // old text. An early return leaves the item's active state and m_fOffsetY unchanged.
        m_kLabContent.text = string.Empty;
        m_kTexFaceIcon.gameObject.SetActive(false);   //表情

        m_kInfo = rChatInfo;
        if (m_kInfo == null) 
            return;

        if (m_kInfo.m_extraInfo.strContent == string.Empty)
            return;
        //---------------------------------------------------
        //消息里如果含表情，得到表情坐标
        string strMsg = Singleton<SYSChat>.Instance().FormatMsg(m_kInfo.m_extraInfo); 

        string strFaceName  = Singleton<SYSChat>.Instance().GetFaceNameInMsg(strMsg);

        Vector3 vFaceParam = Vector3.zero;
        string strDisplayContent = string.Empty;
        //有表情
        if (strMsg.IndexOf(strFaceName) > -1 && strFaceName != string.Empty)
        {
            // Fills vFaceParam with the emote placement: x and y in label units, and z, which is
            // used below as the CSVChatFace id. It also returns the text to display.
            Singleton<SYSChat>.Instance().GetFacePosByLabel(strMsg, m_kLabContent, out vFaceParam, out strDisplayContent);

            if (vFaceParam != Vector3.zero)
            {
                // Converts label units to local ones: x is scaled directly, while y is shifted one
                // line, scaled and negated because local y grows upward, then raised 5 units.
                // Example: scale 24 and vFaceParam (3, 2, …) give an offset of (72, -24 + 5) =
                // (72, -19) from the label.
                m_kTexFaceIcon.transform.localPosition = m_kLabContent.transform.localPosition + new Vector3(vFaceParam.x * m_kLabContent.transform.localScale.x, -(vFaceParam.y - 1) * m_kLabContent.transform.localScale.y, 0) + new Vector3(0, 5, 0);

                string strFacePath = string.Empty;
                CSVChatFace.Item pFace = CSVChatFace.Instance().GetItem((int)vFaceParam.z);

                if (pFace != null)
                {
                    strFacePath = pFace.strPath;
                }

                RenderUtility.LoadUITexture(m_kTexFaceIcon, strFacePath, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
                m_kTexFaceIcon.gameObject.SetActive(true);
            }
        }
        else
        {
            strDisplayContent = strMsg;
        }

        //显示消息
        m_kLabContent.text = strDisplayContent;

        //UI计算item大小
        string strResultContent = m_kLabContent.font.WrapText(m_kLabContent.text, m_kLabContent.lineWidth / m_kLabContent.transform.localScale.x, 0, true, UIFont.SymbolStyle.None);
        // The wrap width is divided by the label's x scale because the font measures unscaled
        // text. The printed height is scaled back and padded by 5; for example, a printed height
        // of 2 at y scale 24 gives 5 + 48 = 53.
        Vector2 vSize = m_kLabContent.font.CalculatePrintedSize(strResultContent, true, UIFont.SymbolStyle.None);
        m_fOffsetY = 5 + vSize.y * m_kLabContent.transform.localScale.y;


        //玩家名+频道类型 文字长度
        if (m_kInfo.m_extraInfo.items != null && m_kInfo.m_extraInfo.items.Count > 0)
        {
            string strTemp = Singleton<SYSChat>.Instance().GetChatTypeTitleAndNameLength(m_kInfo.m_extraInfo);
            Vector2 v1 = m_kLabContent.font.CalculatePrintedSize(strTemp, true, UIFont.SymbolStyle.None);

            // Centres the collider at 75 plus the scaled width of the channel title and sender
            // name, so the clickable area lies past that prefix.
            m_kCollider.center = new Vector3(75 + v1.x * m_kLabContent.transform.localScale.x, 0, -1);
            m_kCollider.enabled = true;

            // Only the first attached item is examined; its iType picks how the byte payload is
            // deserialized (1 card, 2 weapon).
            int iType = m_kInfo.m_extraInfo.items[0].iType;

            MemoryStream os = new MemoryStream(m_kInfo.m_extraInfo.items[0].item);

            switch (iType)
            {
                case 1:
                    {//卡牌

                        //卡牌
                        Card pCard = new Card();

                        SingleCard rCardInfo = new global::sanguoprotocol.SingleCard();
                        rCardInfo = NetReciever.m_kSerializer.Deserialize(os, null, typeof(SingleCard)) as SingleCard;
                        pCard.SetCsvId(rCardInfo.cardID);
                        pCard.SetAdvancedLevel(rCardInfo.cardAdvLevel);

                        string strCardName = pCard.Name();
                        // Wraps the bracketed card name in NGUI colour markup so it renders in
                        // that colour; the replace only matches text that contains the name inside
                        // square brackets.
                        m_kLabContent.text = m_kLabContent.text.Replace("[" + strCardName + "]", "[FF0033][" + strCardName + "][-]");
                    }
                    break;
                case 2:
                    {//武器
                        //解析数据
                        sanguoprotocol.OneMagicWeapon rInfo = new OneMagicWeapon();
                        rInfo = NetReciever.m_kSerializer.Deserialize(os, null, typeof(OneMagicWeapon)) as OneMagicWeapon;
                        MagicWeapon pItem = Singleton<SYSMagicWeapon>.Instance().ParseWeapon(rInfo);

                        pItem.SetEnhanceLev(rInfo.enhanceLev);

                        string strName = pItem.GetName();
                        // The enhance suffix is added so the search string matches a name shown as
                        // name+level.
                        if (rInfo.enhanceLev > 0)
                        {
                            strName += "+" + rInfo.enhanceLev.ToString();
                        }

                        m_kLabContent.text = m_kLabContent.text.Replace("[" + strName + "]", "[0000FF][" + strName + "][-]");
                    }
                    break;
                default:
                    break;
            }
        }
        else
        {
           // Plain messages get no collider, so OnShowTip never fires for them.
           m_kCollider.enabled = false;
        }

        // Only a message that passes both early checks reaches this line and activates the item.
        gameObject.SetActive(true);
    }

    void OnShowTip(GameObject kGo)
    {
        // Messages without attachments do nothing; otherwise the payload is decoded again from the
        // stored bytes on every click.
        if (m_kInfo.m_extraInfo == null || m_kInfo.m_extraInfo.items == null || m_kInfo.m_extraInfo.items.Count < 1)
        {
            return;
        }

        int iType = m_kInfo.m_extraInfo.items[0].iType;

        MemoryStream os = new MemoryStream(m_kInfo.m_extraInfo.items[0].item);

        switch (iType)
        {
            case 1:
                {
                    SingleCard rCardInfo = new global::sanguoprotocol.SingleCard();
                    rCardInfo = NetReciever.m_kSerializer.Deserialize(os, null, typeof(SingleCard)) as SingleCard;
                    
                    // If the card tip prefab or its UICardTip is missing, the click does nothing.
                    GameObject pObj = ResourceMgr.LoadUIResources("UI/UI_Card_Tip_Prefab");
                    if (pObj == null)
                    {
                        break;
                    }
                    //---------------------------------------------------
                    UICardTip pTip = pObj.GetComponent<UICardTip>();
                    if (pTip == null)
                    {
                        break;
                    }
 
                    pObj.transform.localPosition = new Vector3(0, 0, -1);
                     //卡牌
                    Card pCard = new Card();
                    pCard.SetCsvId(rCardInfo.cardID);
                    pCard.SetAdvancedLevel(rCardInfo.cardAdvLevel);
					// Unlike SetData, the tip also receives the card's level.
					pCard.SetLevel(rCardInfo.caredLevel); 
                    pTip.SetData(rCardInfo, pCard, 0, false, false);
                 
                }
                break;
            case 2:
                {
                    //解析数据
                    OneMagicWeapon rInfo = new OneMagicWeapon();
                    rInfo = NetReciever.m_kSerializer.Deserialize(os, null, typeof(OneMagicWeapon)) as OneMagicWeapon;
                    MagicWeapon pItem   = Singleton<SYSMagicWeapon>.Instance().ParseWeapon(rInfo);

                    // Weapons use UIManager's shared tip window instead of a dedicated prefab.
                    GameObject pObj = Singleton<UIManager>.Instance().ShowTip();
                    if (pObj == null)
                        break;

                    pObj.transform.localPosition = new Vector3(0, 0, -1);

                    UITip pTip = pObj.GetComponent<UITip>();
                    if (pTip == null)
                        break;

                    pTip.SetWeapon(pItem);
                }
                break;
            default:
                break;
        }

    }
    //获取chatitem偏移值
    public Vector3 GetOffset()
    {
        return new Vector3(0, m_fOffsetY, 0);
    }
    //获得item一行偏移值
    public Vector3 GetOneLineOffset()
    {
        // One line's height is taken as the label's vertical scale.
        return new Vector3(0, m_kLabContent.transform.localScale.y, 0);
    }
}
