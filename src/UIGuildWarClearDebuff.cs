/*
 * Shows a button to clear the tired state and handles paying for it. Update reads the tired value
 * each frame, hides the button when it is 0, and otherwise prices it from the global or guild buy
 * table, depending on the war type chosen in Start. Clicking checks money first, then opens a
 * confirm box whose confirm sends the clear request for that war type.
 */
using UnityEngine;

public class UIGuildWarClearDebuff : MonoBehaviour {

    public GameObject m_kBtnClear;
    public UILabel m_kLabPrice;
    private int m_nPrice = 0;

    private EChatMsgType m_eWarType;

    void Start () 
    {
        UIEventListener.Get(m_kBtnClear).onClick += OnReqClearDebuff;
        // The war type is fixed once at Start and picks both the price table and the request type.
        m_eWarType = Singleton<SYSGuildAndGlobleInterface>.Instance().isInGuildBattle ? EChatMsgType.CMT_Guild : EChatMsgType.CMT_Team;
	}

    void Update()
    {
        uint state = Singleton<SYSGuildAndGlobleInterface>.Instance().GetTired();
        if (state != 0)
        {
            m_kBtnClear.SetActive(true);

            string strPrice = string.Empty;
            int price = 0;
            // The buy table key is 10000 plus the tired value, so tired 3 looks up 10003. A
            // missing row returns early, leaving the button shown with the previous price.
            int buytype = 10000 + (int)state;
            if (m_eWarType == EChatMsgType.CMT_Team)
            {
                var item = CSVGlobalBuy.Instance().GetItem(buytype);
                if (item == null)
                {
                    return;
                }
                strPrice = item.nCost.ToString();
                price = item.nCost;
            }
            else
            {
                var item = CSVGuildBuy.Instance().GetItem(buytype);
                if (item == null)
                {
                    return;
                }
                strPrice = item.nCost.ToString();
                price = item.nCost;
            }
            m_kLabPrice.text = strPrice;
            m_nPrice = price;
            // The price is white when affordable and red when the player's money is below it.
            m_kLabPrice.color = m_nPrice <= SYSInfoSystem.Instance().GetMoney() ? new Color(1f, 1f, 1f) : new Color(1f, 0f, 0f);
        }
        else
        {
            m_kBtnClear.SetActive(false);
        }
    }

    void OnReqClearDebuff(GameObject kGo)
    {
        string strNotice = CheckCondition();
        if (strNotice != string.Empty)
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(strNotice);
            return;
        }
        GameObject go = Singleton<UIManager>.Instance().ShowConfirmAskUI(string.Format(ConstString.UI_GlobalBattleNotice01, m_nPrice));
        // Shifts the confirm box by -1 on z.
        go.gameObject.transform.localPosition += new Vector3(0, 0, -1);
        go.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += OnConfirmClearDebuff;
        go.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;

    }

    /// <summary>
    /// An empty string means the check passed; otherwise it holds the notice to show.
    /// </summary>
    string CheckCondition()
    {
        string strNotice = string.Empty;
        if (SYSInfoSystem.Instance().GetMoney() < m_nPrice)
        {
            strNotice = ConstString.MoneyNotEnough;
        }

        return strNotice;
    }

    void OnConfirmClearDebuff()
    {
        Singleton<SYSGlobalBattleSystem>.Instance().OnReqClearDebuff(m_eWarType);
    }

    void OnCloseAskUI()
    {
        Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
    }

}
