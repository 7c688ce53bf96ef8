/*
 * Runs the card level-up panel: the player picks how many levels to add, sees the card soul cost
 * (plus blood for quality-5 cards) and current versus resulting stats, then confirms. The chosen
 * count lives in m_kUpgradeNum, which CheckLevel keeps between 1 and the levels left before the
 * player's cap. Confirming checks the cap and the player's stock, plays the effect and sends
 * UpgradeCard 1.5 seconds later. Update then sees the DTI_UpgradeSuccess flag change, and 0.8
 * seconds after that UpgradeSuccess hides the effect, resets the count and redraws. While the
 * effect is active, count changes and further confirms are ignored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UICardUpgrade : MonoBehaviour
{
    public GameObject m_FXObj;
    public UILabel m_kLabType;
    public UILabel m_kLevel;
    public UILabel m_kWuli;
    public UILabel m_kZhili;
    public UILabel m_kBingli;
    public UILabel m_kZhanli;

    public UILabel m_kNextLevel;
    public UILabel m_kNextWuli;
    public UILabel m_kNextZhili;
    public UILabel m_kNextBingli;
    public UILabel m_kNextZhanli;
    public UILabel m_kMaxLevel;
    public UILabel m_kLabStatic;
    public UITexture m_kTexCardSoulIcon;
    public UILabel m_kNeedCardSoul;
    public UITexture m_kTexBloodIcon;
    public UILabel m_kNeedBlood;
    public GameObject m_kHelp;
    public GameObject m_kConfirm;
    public UITexture m_kTexConfirm;
    public GameObject m_kAdd1;
    public GameObject m_kAdd10;
    public GameObject m_kDec1;
    public GameObject m_kDec10;
    public GameObject m_kArrowObj;

    Card m_kCard;
    int m_nGuid;
    /// <summary>
    /// Number of levels to add; it starts at 1 and is set back to 1 by SetCardData and after each
    /// success.
    /// </summary>
    int m_kUpgradeNum = 1;

    /// <summary>
    /// Snapshot of the upgrade-success dirty flag taken at creation; Update reacts only when the
    /// live value differs from it.
    /// </summary>
    int m_nSuccessFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_UpgradeSuccess);
    public UILabel m_kNum;

    void Start()
    {
        UIEventListener.Get(m_kAdd1).onClick += OnChangeNum;
        UIEventListener.Get(m_kAdd10).onClick += OnChangeNum;
        UIEventListener.Get(m_kDec1).onClick += OnChangeNum;
        UIEventListener.Get(m_kDec10).onClick += OnChangeNum;
        UIEventListener.Get(m_kConfirm).onClick += OnConfirm;
        UIEventListener.Get(m_kHelp).onClick += OnHelp;
    }
    private void OnHelp(GameObject kGo)
    {
        GameObject obj = Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_HELP, false, 4);
        if (obj == null)
            return;
        obj.transform.localPosition += new Vector3(0f, 0f, -1f);
    }

    void OnChangeNum(GameObject kGo)
    {
        // An active effect means an upgrade is in flight, so the count stays frozen until
        // UpgradeSuccess hides the effect.
        if (m_FXObj.activeSelf)
            return;

        if (kGo == m_kAdd1)
        {
            CheckLevel(1);
            RefreshUI();
        }
        else if (kGo == m_kAdd10)
        {
            CheckLevel(10);
            RefreshUI();
        }
        else if (kGo == m_kDec1)
        {
            CheckLevel(-1);
            RefreshUI();
        }
        else if (kGo == m_kDec10)
        {
            CheckLevel(-10);
            RefreshUI();
        }
    }
    void CheckLevel(int nLevel)
    {
        // Index 1 of the player's limit values serves as the level cap here, in OnConfirm and in
        // RefreshUI.
        int nMaxLevel = PlayerData.Instance().GetIndexLimitValue(1);
        int nCurLevel = m_kCard.GetLevel();
        // Levels left before the cap, or 1 when the card is at or above it. With cap 60 and level
        // 55 this is 5: from a count of 1, +10 gives 11, which is clamped to 5; from 5, -10 gives
        // -5, which is raised to 1.
        int nCanLevelUp = nCurLevel < nMaxLevel ? nMaxLevel - nCurLevel : 1;
        if (m_kUpgradeNum + nLevel < 1)
        {
            m_kUpgradeNum = 1;
        }
        else if (m_kUpgradeNum + nLevel >= nCanLevelUp)
        {
            m_kUpgradeNum = nCanLevelUp;
        }
        else
        {
            m_kUpgradeNum += nLevel;
        }
    }

    void OnConfirm(GameObject kGo)
    {
        if (m_kUpgradeNum == 0)
        {
            return;
        }
        int nMaxLevel = PlayerData.Instance().GetIndexLimitValue(1);
        // Two cap checks: a card already at the cap gets the limit description, and a count that
        // would pass the cap gets CardUpgradeFail formatted with the cap.
        if (m_kCard.GetLevel() >= nMaxLevel)
        {
            string noteLevelStr = UTF8String.GetUpgradeLimitDesc(nMaxLevel);
            SYSInfoSystem.Instance().AddUIMessageNotice(noteLevelStr);
            return;
        }

        if (m_kCard.GetLevel() + m_kUpgradeNum > nMaxLevel)
        {
            string strNotice = string.Format(ConstString.CardUpgradeFail, nMaxLevel);
            SYSInfoSystem.Instance().AddUIMessageNotice(strNotice);
            return;
        }
        int nNeedSmirti = 0;
        int nNeedBlood = 0;
        // Quality-5 cards use their own soul formula and also cost blood; for other qualities
        // nNeedBlood stays 0 and blood is never checked.
        if ((m_kCard.Quality() == 5))
        {
            nNeedSmirti = Singleton<SYSCardSystem>.Instance().FiveStarUpgradeNeedSoul(m_nGuid, m_kUpgradeNum);
            nNeedBlood = Singleton<SYSCardSystem>.Instance().UpgradeNeedBlood(m_nGuid, m_kUpgradeNum);
        }
        else
        {
            nNeedSmirti = Singleton<SYSCardSystem>.Instance().UpgradeNeedSoul(m_nGuid, m_kUpgradeNum);
        }

        // A soul cost of 0 is read as the card being unable to go higher, so the else branch shows
        // TheCardHasBeenToTop instead of upgrading.
        if (nNeedSmirti != 0)
        {
            int nSmirti = SYSInfoSystem.Instance().GetCardSoul();
            if (nSmirti < nNeedSmirti)
            {
                SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.CardSoulNotEnough);
                return;
            }

            if ((m_kCard.Quality() == 5))
            {
                int nCurBlood = SYSInfoSystem.Instance().GetBlood();
                if (nCurBlood < nNeedBlood)
                {
                    SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.BloodNotEnough);
                    return;
                }
            }

            // Stops a second confirm while the first one's effect is still running; turning the
            // effect off and then on restarts it.
            if (m_FXObj.activeSelf)
                return;
            m_FXObj.SetActive(false);
            m_FXObj.SetActive(true);
            ResourceMgr.ReplayAnimation(m_FXObj);

            AudioPlayer.Instance().Play(AUDIO_TYPE.AT_UI_WIDGET, "CardAudio/CardUpgrade");

            // The request is delayed so the effect plays first. Stats are redrawn here only after
            // UpgradeSuccess runs once the success flag changes.
            Invoke("DoUpgrade", 1.5f);
        }
        else
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.TheCardHasBeenToTop);
        }
    }
    void Update()
    {
        // The count label is rewritten every frame, so changes to m_kUpgradeNum need no label
        // update of their own.
        m_kNum.text = m_kUpgradeNum.ToString();
        int nSuccessFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_UpgradeSuccess);
        if (m_nSuccessFlag != nSuccessFlag)
        {
            Invoke("UpgradeSuccess", 0.8f);
            m_nSuccessFlag = nSuccessFlag;
        }
    }

    void DoUpgrade()
    {
        Singleton<SYSCardSystem>.Instance().UpgradeCard(m_nGuid, m_kUpgradeNum);
    }
    void UpgradeSuccess()
    {
        m_FXObj.SetActive(false);
        m_kUpgradeNum = 1;
        RefreshUI();
    }

    public void SetCardData(int nGuid)
    {
        m_nGuid = nGuid;
        m_kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(m_nGuid);
        if (m_kCard == null)
        {
            Debug.LogWarning("Error Guid");
            return;
        }
        // The style row supplies the style name and its default Wuli/Zhili/Bingli bonuses, shown
        // as for example name (3/2/1), with the name coloured by the [FFCC33]...[-] label tags.
        CSVCardStyleBonus.Item refData = CSVCardStyleBonus.Instance().GetItem(m_kCard.Style());
        if (refData == null)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice("Error Style");
            return;
        }

        int nDefaultWuli = refData.nWuliBonus;
        int nDefaultZhili = refData.nZhiliBonus;
        int nDefaultBingli = refData.nBingliBonus;
        m_kLabType.text = ConstString.BuduiUI_WarriorType + "[FFCC33]" + refData.strStyleName + "[-]" + " (" + nDefaultWuli + "/" + nDefaultZhili + "/" + nDefaultBingli + ")";

        int nMaxLevel = PlayerData.Instance().GetIndexLimitValue(1);
        // The max-level label reuses the CardUpgradeFail format, with the cap as its argument.
        m_kMaxLevel.text = string.Format(ConstString.CardUpgradeFail, nMaxLevel.ToString());

        gameObject.SetActive(true);
        m_kUpgradeNum = 1;
        RefreshUI();
    }


    void RefreshUI()
    {
        // The card is looked up again on every redraw, so level and stats reflect the last
        // upgrade.
        m_kCard = Singleton<SYSCardSystem>.Instance().FindOneCard(m_nGuid);
        if (m_kCard == null)
        {
            Debug.LogWarning("Error Guid");
            return;
        }
        CSVCard.Item refCardItem = CSVCard.Instance().GetItem(m_kCard.GetCsvId());
        if (refCardItem == null)
        {
            Debug.LogWarning("Error CSVID");
            return;
        }

        int nNeedSmirti = 0;
        int nNeedBlood = 0;
        if ((m_kCard.Quality() == 5))
        {
            nNeedSmirti = Singleton<SYSCardSystem>.Instance().FiveStarUpgradeNeedSoul(m_nGuid, m_kUpgradeNum);
            nNeedBlood = Singleton<SYSCardSystem>.Instance().UpgradeNeedBlood(m_nGuid, m_kUpgradeNum);

            m_kTexBloodIcon.gameObject.SetActive(true);
            // Quality-5 cards show 0 instead of a non-positive blood cost; other cards hide the
            // blood icon and blank the label.
            m_kNeedBlood.text = nNeedBlood <= 0 ? "0" : nNeedBlood.ToString();
        }
        else
        {
            nNeedSmirti = Singleton<SYSCardSystem>.Instance().UpgradeNeedSoul(m_nGuid, m_kUpgradeNum);
            m_kTexBloodIcon.gameObject.SetActive(false);
            m_kNeedBlood.text = nNeedBlood <= 0 ? string.Empty : nNeedBlood.ToString();
        }

        int nWuli = 0;
        int nZhili = 0;
        int nBingli = 0;
        int nZhanli = 0;
        // Current stats of the stored card; the four calls share one bonus dictionary, which is
        // not read afterwards.
        Dictionary<ECardBonusType, int> dicBonus = new Dictionary<ECardBonusType, int>();
        Singleton<SYSCardSystem>.Instance().GetCardAbility(m_nGuid, null, ECardAbility.CA_Wuli, out nWuli, null, ref dicBonus);
        Singleton<SYSCardSystem>.Instance().GetCardAbility(m_nGuid, null, ECardAbility.CA_Zhili, out nZhili, null, ref dicBonus);
        Singleton<SYSCardSystem>.Instance().GetCardAbility(m_nGuid, null, ECardAbility.CA_Bingli, out nBingli, null, ref dicBonus);
        Singleton<SYSCardSystem>.Instance().GetCardAbility(m_nGuid, null, ECardAbility.CA_Zhanli, out nZhanli, null, ref dicBonus);

        int nMaxLevel = PlayerData.Instance().GetIndexLimitValue(1);
        m_kNeedCardSoul.text = nNeedSmirti.ToString();
        m_kLabStatic.text = ConstString.BuduiUI_UpgradeNeed;
        // Lays out the cost row from the static label's rendered width. With the label at x 0 and
        // 100 wide, the soul icon sits at 120 and its amount at 145. An amount 30 wide is padded
        // to 40, so the blood icon sits at 205 and its amount at 225.
        float mLabStaticY = m_kLabStatic.transform.localPosition.y;
        float mZ = -5;
        float mStaticX = m_kLabStatic.transform.localPosition.x + m_kLabStatic.relativeSize.x * m_kLabStatic.transform.localScale.x + 20;
        m_kTexCardSoulIcon.transform.localPosition = new Vector3(mStaticX, mLabStaticY + 6, mZ);
        m_kNeedCardSoul.transform.localPosition = new Vector3(m_kTexCardSoulIcon.transform.localPosition.x + 25, mLabStaticY, mZ);
        float needSoulPixelWidth = m_kNeedCardSoul.relativeSize.x * m_kNeedCardSoul.transform.localScale.x;
        if (needSoulPixelWidth < 40f) needSoulPixelWidth = 40;
        float mInkX = m_kNeedCardSoul.transform.localPosition.x + needSoulPixelWidth + 20;
        m_kTexBloodIcon.transform.localPosition = new Vector3(mInkX, mLabStaticY + 2, mZ);
        m_kNeedBlood.transform.localPosition = new Vector3(m_kTexBloodIcon.transform.localPosition.x + 20, mLabStaticY, mZ);

        // Any cost above the player's current stock is drawn red, so a shortfall is visible before
        // confirming.
        if (nNeedSmirti > SYSInfoSystem.Instance().GetCardSoul())
        {
            m_kNeedCardSoul.color = Color.red;
        }
        else
        {
            m_kNeedCardSoul.color = Color.white;
        }
        if (nNeedBlood > SYSInfoSystem.Instance().GetBlood())
        {
            m_kNeedBlood.color = Color.red;
        }
        else
        {
            m_kNeedBlood.color = Color.white;
        }

        // Below the cap, the preview uses a clone raised by the chosen count, so m_kCard itself is
        // not changed; the clone's stats are computed without a bonus dictionary.
        if (m_kCard.GetLevel() < nMaxLevel)
        {
            Card currCard = m_kCard.Clone();
            currCard.SetLevel(m_kCard.GetLevel() + m_kUpgradeNum);

            int nWuliNext = 0;
            int nZhiliNext = 0;
            int nBingliNext = 0;
            int nZhanliNext = 0;
            Singleton<SYSCardSystem>.Instance().GetCardAbility(m_nGuid, currCard, ECardAbility.CA_Wuli, out nWuliNext, null);
            Singleton<SYSCardSystem>.Instance().GetCardAbility(m_nGuid, currCard, ECardAbility.CA_Zhili, out nZhiliNext, null);
            Singleton<SYSCardSystem>.Instance().GetCardAbility(m_nGuid, currCard, ECardAbility.CA_Bingli, out nBingliNext, null);
            Singleton<SYSCardSystem>.Instance().GetCardAbility(m_nGuid, currCard, ECardAbility.CA_Zhanli, out nZhanliNext, null);

            m_kLevel.text = m_kCard.GetLevel().ToString();
            m_kWuli.text = nWuli.ToString();
            m_kZhili.text = nZhili.ToString();
            m_kBingli.text = nBingli.ToString();
            m_kZhanli.text = nZhanli.ToString();

            m_kNextLevel.text = currCard.GetLevel().ToString();
            m_kNextWuli.text = nWuliNext.ToString();
            m_kNextZhili.text = nZhiliNext.ToString();
            m_kNextBingli.text = nBingliNext.ToString();
            m_kNextZhanli.text = nZhanliNext.ToString();
            m_kArrowObj.SetActive(true);

            RenderUtility.LoadUITexture(m_kTexConfirm, "Common/Button/ButtonYellowBg03_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        }
        else
        {
            // At or above the cap, the next column is blanked, the arrow hidden and the confirm
            // button given its off texture.
            m_kLevel.text = m_kCard.GetLevel().ToString();
            m_kWuli.text = nWuli.ToString();
            m_kZhili.text = nZhili.ToString();
            m_kBingli.text = nBingli.ToString();
            m_kZhanli.text = nZhanli.ToString();

            m_kNextLevel.text = string.Empty;
            m_kNextWuli.text = string.Empty;
            m_kNextZhili.text = string.Empty;
            m_kNextBingli.text = string.Empty;
            m_kNextZhanli.text = string.Empty;
            m_kArrowObj.SetActive(false);

            RenderUtility.LoadUITexture(m_kTexConfirm, "Common/Button/ButtonYellowBg03_off_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        }
    }

    /// <summary>
    /// Lets other code tell whether the upgrade effect, and so a pending upgrade, is running.
    /// </summary>
    public bool IsFxActive()
    {
        return m_FXObj.activeSelf;
    }
}
