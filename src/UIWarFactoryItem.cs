/*
 * One selectable equipment entry in the factory list: SetData fills its name, icon, stars, new
 * marker and remaining count, and a click shows its description tip through warFactory. Pressing,
 * dragging and releasing it places the equipment. OnDrag turns a long drag into a placement drag
 * that follows the pointer with a drag icon and highlights matching floors on m_kBuzhenMain. The
 * release in OnPress checks both this item's count and the category's count before handing the
 * drop position to warFactory.OnSetItem. nTime and bActivity carry the drag state between these
 * handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using sanguoprotocol;
using ProtoBuf;


public class UIWarFactoryItem : MonoBehaviour
{
    public UITexture m_kIcon;
    public UILabel m_kLabelName;

    public UITexture m_kTexNew;
    public UISprite m_kPrompt;//buff剩余次数

    public GameObject m_kStarObj;
    public List<UISprite> m_kListStar = new List<UISprite>();

    public UIWarFactory warFactory;

    public GameObject m_kObjDragIcon;
    public UITexture m_kTexDragIcon;

    public UIRoot m_kRoot;

    public GameObject m_kMainUi;
    public UIBuzhenMain m_kBuzhenMain;

    private string m_kLabTipDesc;
    private int m_nId;
    private int m_nCost;
    /// <summary>
    /// Per-equipment remaining count: the table limit minus the pieces of this id already deployed.
    /// </summary>
    private int m_nLimitCount;
    private bool  bActivity = false;

    private CSVEquipment.Item m_kItem;

    /// <summary>
    /// Area index from the level table, passed to SetFloorType during a drag; -1 until SetData
    /// reaches that lookup.
    /// </summary>
    private int m_nType = -1;

    private EquipmentAssetData m_kData = null;

    private int nTime;

    public void SetData(EquipmentAssetData data, int nDeployCount)
    {
        // Clears the stars first so an item whose data or table lookups fail shows none.
        ShowStar(0);

        if(data == null)
            return;

        m_kData = data;

        m_nId = m_kData.EquipmentTypeID;
        m_kTexNew.gameObject.SetActive(false);

        // The new marker is shown when this id is in the list of new equipment; OnClick clears
        // both the marker and the flag.
        List<int> kIdList = Singleton<SYSBuduiSystem>.Instance().GetNewEquipment();

        for(int i = 0; i < kIdList.Count; ++i)
        {
            if(m_nId == kIdList[i])
            {
                m_kTexNew.gameObject.SetActive(true);
            }
        }

        CSVEquipment.Item kItem = CSVEquipment.Instance().GetItem(m_nId);
        // A missing table entry ends the method early, before the widget is set active.
        if(kItem == null)
            return;

        m_kItem = kItem;

        int nBaseTypeId = Singleton<SYSBuduiSystem>.Instance().GetBaseTypeById(m_nId);
        CSVEquipmentLevelInfo.Item kEquipmentItem = CSVEquipmentLevelInfo.Instance().GetItem(nBaseTypeId);

        if(kEquipmentItem == null)
            return;

        m_nType = kEquipmentItem.nAreaIndex;

        m_kLabelName.text = m_kItem.strName;

        List<int> kAttributeId = new List<int>();

        if(data == null)
        {
            for(int i = 0; i < 4; i++)
            {
                kAttributeId.Add(0);
            }
        }
        else
        {
            kAttributeId = data.AttributeLevel;
        }

        string strTip = Singleton<SYSBuduiSystem>.Instance().GetEquipmentAttDesc(m_kItem.id, kAttributeId);

        m_kLabTipDesc = "[fedc6f]" + m_kItem.strName + "[-]" + "\n" + strTip;
        // Example: a table limit of 2 with one piece deployed gives 1. The prompt sprite shows
        // this number, and a count of 0 or less blocks dragging.
        m_nLimitCount = m_kItem.nLimitCount - nDeployCount;
        m_kPrompt.spriteName = SYSInfoSystem.Instance().GetNumSet03Atlas(m_nLimitCount);
        int nElementCount = kItem.nStar;
        ShowStar(nElementCount);

        RenderUtility.LoadUITexture(m_kIcon, m_kItem.strIcon, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);

        this.gameObject.SetActive(true);
    }

    //窗口提示
    void OnClick()
    {
        warFactory.SelectTip(m_kLabTipDesc, this.gameObject.transform.localPosition.x);

        if(m_kTexNew.gameObject.activeSelf)
        {
            Singleton<SYSBuduiSystem>.Instance().SetNewEquipment(m_nId, false);
            m_kTexNew.gameObject.SetActive(false);
        }
    }

    void OnDrag()
    {
        // Counts drag events, and after more than 12 a drag counts as placement rather than a
        // scroll; it is reset on every release.
        ++nTime;

        if (nTime > 12)
        {
            bActivity = true;
            warFactory.SelectTip(string.Empty);

            if (m_nLimitCount <= 0)
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_EquipmentNotice01);
                return;
            }

            //拖动布阵
            Vector3 vPos = new Vector3();
            Vector3 vEff;

            vPos.x = Input.mousePosition.x - Screen.width / 2;
            vPos.y = Input.mousePosition.y - Screen.height / 2;

            // Pointer position relative to the screen centre, scaled to UI units by the root's
            // pixel adjustment, then offset by the factory's local position into its space.
            // Example: on a 1280-wide screen a pointer at x 840 gives 200, and with an adjustment
            // of 1.5 that becomes 300, minus the factory x.
            vEff = (vPos) * m_kRoot.pixelSizeAdjustment - new Vector3(warFactory.transform.localPosition.x, warFactory.transform.localPosition.y, 0);

            // The drag icon texture is loaded only when the icon is first shown in a drag, not on
            // every drag event.
            if (!m_kObjDragIcon.activeSelf)
            {
                m_kObjDragIcon.SetActive(true);
                RenderUtility.LoadUITexture(m_kTexDragIcon, m_kItem.strIcon, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
            }

            m_kObjDragIcon.transform.localPosition = vEff;

            m_kBuzhenMain.SetFloorType(m_nType, this.gameObject);
            Vector3 vecMain = warFactory.GetMainUIPos();

            // If the main UI sits above y = 0 it is moved to y = 0 for the drag; OnDragEnd and the
            // release restore it through ResetPos.
            if (vecMain.y > 0)
            {
                warFactory.MoveMainUI(new Vector3(warFactory.transform.localPosition.x, 0, warFactory.transform.localPosition.z));
            }
        }
    }

    void OnDragEnd()
    {
        warFactory.ResetPos();
    }

    //布阵
    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            MessageHelper.Broadcast<int, int>(MessageName.MN_BuZhenObjClick, -1, 0);
        }
        else
        {
            // A release that never reached the drag threshold only resets the counter, leaving the
            // click to OnClick.
            if (!bActivity)
            {
                nTime = 0;
                return;
            }

            nTime = 0;
            warFactory.ResetPos();

            // Placement needs both this equipment's remaining count and the category's count from
            // warFactory to be positive; otherwise the drag icon and the floor highlights are
            // cleared.
            if (m_nLimitCount <= 0 || warFactory.GetLimitCount() <= 0)
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_EquipmentNotice02);

                m_kObjDragIcon.SetActive(false);
                m_kBuzhenMain.HideAllFloor();
                return;
            }

            //拖动布阵
            Vector3 vPos = new Vector3();
            Vector3 vEff;

            vPos.x = Input.mousePosition.x - Screen.width / 2;
            vPos.y = Input.mousePosition.y - Screen.height / 2;
            vPos.z = -3;

            vEff = (vPos) * m_kRoot.pixelSizeAdjustment - new Vector3(warFactory.transform.localPosition.x, warFactory.transform.localPosition.y, 0);

            // OnSetItem receives the screen-centred position in UI units, without the factory
            // offset used for the drag icon, and hides the factory.
            warFactory.OnSetItem(vPos * m_kRoot.pixelSizeAdjustment, m_kData.EquipmentTypeID);

            m_kObjDragIcon.SetActive(false);

            m_kBuzhenMain.SetFloorType(-1, this.gameObject);

            // Showing the factory again runs its OnEnable, which reloads the equipment asset and
            // resets the main UI position.
            warFactory.gameObject.SetActive(true);

            bActivity = false;
        }
    }

    /// <summary>
    /// Shows the first nCount stars and shifts the row left to keep it centred: 3 stars give x =
    /// -16.5 × 2 × 0.7 = -23.1, while one star or none sit at x = 0.
    /// </summary>
    void ShowStar(int nCount)
    {
        for (int i = 0; i < m_kListStar.Count; ++i)
        {
            if (i <= nCount - 1)
            {
                m_kListStar[i].gameObject.SetActive(true);
            }
            else
            {
                m_kListStar[i].gameObject.SetActive(false);
            }
        }

        if (nCount <= 1)
        {
            m_kStarObj.transform.localPosition = new Vector3(0, m_kStarObj.transform.localPosition.y, m_kStarObj.transform.localPosition.z);
        }
        else
        {
            m_kStarObj.transform.localPosition = new Vector3(-16.5f * (nCount - 1) * 0.7f, m_kStarObj.transform.localPosition.y, m_kStarObj.transform.localPosition.z);
        }
    }
}
