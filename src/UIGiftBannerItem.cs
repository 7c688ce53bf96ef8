/*
 * Draws one gift category banner: an icon, a background by quality, the name, a live countdown and
 * a finished mark. SetData looks up the category's UI-type row and hides the banner if it is
 * missing. It takes the countdown end time from the category's first bundle, and it shows the
 * finished mark when no bundle still has purchases left. Update redraws the countdown text each
 * frame from server time.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;
using sanguoprotocol;

public class UIGiftBannerItem : MonoBehaviour
{
    public UITexture m_kTexIcon;
    public UITexture m_kTexBg;
    public UILabel m_kLabName;
    public UILabel m_kLabTime;
    public GameObject m_kSelect;
    public GameObject m_kObjFinish;

    private CSVGiftPackageUIType.Item m_kItem;
    private uint m_nTime;
    private bool m_bHasPkg = false;

    public void SetData(int id)
    {
        m_kItem = CSVGiftPackageUIType.Instance().GetItem(id);
        if (m_kItem == null)
        {
            this.gameObject.SetActive(false);
            return;
        }

        RenderUtility.LoadUITexture(m_kTexIcon, m_kItem.smallImg);
        int nType = m_kItem.nQuailty;
        // The background path uses the quality number; quality 2 gives "UI/Gift/Btn_02_tex".
        RenderUtility.LoadUITexture(m_kTexBg, "UI/Gift/Btn_0" + nType + "_tex");

        m_kLabName.text = m_kItem.name;

        List<CSVGiftPackage.Item> list = Singleton<SYSGiftPackageSystem>.Instance().GetGiftByType(m_kItem.id);

        // The countdown uses the end time of the category's first bundle; a missing server item
        // means no countdown.
        SCGiftPackageItem tInfo = Singleton<SYSGiftPackageSystem>.Instance().GetGiftItemById(list[0].id);
        m_nTime = tInfo != null ? tInfo.endTime : 0;

        m_bHasPkg = false;
        for (int i = 0; i < list.Count; ++i)
        {
            SCGiftPackageItem tSrc = Singleton<SYSGiftPackageSystem>.Instance().GetGiftItemById(list[i].id);
            if (tSrc == null)
                continue;
            int nCount = (int)tSrc.BoughtCount;
            CSVGiftPackage.Item csvItem = CSVGiftPackage.Instance().GetItem(list[i].id);
            if (csvItem == null)
                continue;
            int nCountLimit = csvItem.nBuyCountLimit;
            // One bundle bought fewer times than its limit is enough to count as still on sale;
            // bundles with no server or table entry are skipped.
            if (nCount < nCountLimit)
            {
                m_bHasPkg = true;
                break;
            }
        }

        m_kObjFinish.SetActive(!m_bHasPkg);

        this.gameObject.SetActive(true);
    }

    void Update()
    {
        // With no end time, the plain description shows, still holding its "[countdown]"
        // placeholder.
        if (m_nTime > 0)
        {
            uint nTime = (uint)Singleton<UT_TimeSystem>.Instance().GetServerTime();
            // Once the server time passes the end time, the countdown label is cleared.
            if (nTime > m_nTime)
            {
                m_kLabTime.text = string.Empty;
            }
            else
            {
                if (m_kItem == null)
                    return;
				// For example, end 1000 and now 940 fill the placeholder with a 60-second
				// countdown.
				m_kLabTime.text = m_kItem.strCountdownDesc.Replace("[countdown]", Singleton<UT_TimeSystem>.Instance().FormatCountdown((int)(m_nTime - nTime),false));
            }
        }
        else
        {
            if (m_kItem == null)
                return;
            m_kLabTime.text = m_kItem.strCountdownDesc;
        }
    }

    public void SetSelect(bool flag)
    {
        m_kSelect.SetActive(flag);
        if (flag)
        {
            // The selected banner is enlarged by 8%.
            this.gameObject.transform.localScale = new Vector3(1.08f, 1.08f, 1f);
        }
        else
        {
            this.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    public int GetGiftUIType()
    {
        // Returns the row ID loaded by SetData, which RefreshPanel in UIGift uses as the UI type.
        return m_kItem.id;
    }
}
