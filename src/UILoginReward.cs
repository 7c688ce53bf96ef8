/*
 * Login reward panel whose fields hold title, text, date, reward grids and claim button; InitUI
 * only writes the server day-of-month into the title.
 */
using UnityEngine;

public class UILoginReward : MonoBehaviour 
{
    public UILabel m_kLabTitle;         //标题
    public UILabel m_kLabDesc;          //文字内容
    public UILabel m_kLabDate;          //日期
    public GameObject m_kBtnClose;

    public UIGrid m_kGridReward;        //奖励内容
    public UIGrid m_kGridSpecial;       //特殊奖品

    public GameObject m_kBtnGetReward;  //领取奖励按钮
    public UILabel m_kLabGetReward;

    public UILabel m_kLabCurPoint;

    void Start()
    {
    
    }

    //初始化奖励数据
    void InitUI()
    {
        System.DateTime kTime = UT_TimeSystem.CTimeToDate(Singleton<UT_TimeSystem>.Instance().GetServerTime());
        m_kLabTitle.text = kTime.Day.ToString();
    }
}
