/*
 * Shows a message box in one of two layouts: a centred notice that closes itself when no callback
 * is given, or a dialog with buttons when one is. The Init overloads set the layout, text and
 * callbacks. Both buttons route to onConfirm, which runs at most one stored callback, clears it
 * and closes the box. Closing goes through OnDestroy, which tells UIManager and SYSInfoSystem the
 * box is gone, then destroys the GameObject.
 */
using System;
using UnityEngine;

using sanguoprotocol;

public class UIMessageBox : MonoBehaviour
{
    public delegate void OnExternMsgBtnClick();

    /// <summary>
    /// Minimum open time before a click with no callback can close the box. It is counted in Update
    /// calls, because fOpentime grows by 1 per frame.
    /// </summary>
    private const float Min_Life_Time = 20;

    private OnExternMsgBtnClick m_kExternMsgFunc = null; //保存额外按钮的回调
    private OnExternMsgBtnClick m_kMainBtnFunc = null; //保存主按钮的回调

    public UILabel m_mainMessage;
    public GameObject m_Button;
    public GameObject m_kExternMsgBtn;  //右下额外按钮
    public UILabel m_kBtnText;      //额外按钮的文字

    public GameObject m_kSimpleMsgObj;
    public GameObject m_kSimpleBg1;
    public GameObject m_kSimpleBg2;

    public GameObject m_kMsgObj;

    private Vector3 vSpeed;

    private float fOpentime = 0.0f;

    private void Awake()
    {
    }

    private void Update()
    {
        fOpentime++;    //弹出的征程记录
    }

    private void Start()
    {
        UIEventListener.Get(m_Button).onClick += onConfirm;
        UIEventListener.Get(m_kExternMsgBtn).onClick += onConfirm;
    }

    /// <param name="strMainMessage">主内容</param>
    public void Init(String strMainMessage)
    {
        //为了适应其他界面的调用把调用卫
        this.Init(strMainMessage, null, String.Empty);
    }

    /// <param name="strMainMessage">主内容</param>
    /// <param name="kExternFunc">额外回调(为空的时候不会显示)</param>
	/// <param name="strExternText">额外回调的文字(为空的时候不会显示)</param>
    public void Init(String strMainMessage, OnExternMsgBtnClick kExternFunc, string strExternText)
    {
        string strLabText = strMainMessage;
        m_mainMessage.text = strLabText;

        // Without an extra callback, the simple notice layout is used: larger text placed lower, a
        // restarted fade, and an automatic close after 2 seconds through Invoke.
        if (kExternFunc == null)
        {
            //中间的UI
            m_kSimpleMsgObj.SetActive(true);
            m_kMsgObj.SetActive(false);

            m_mainMessage.transform.localPosition = new Vector3(0, -182, -1);
            m_mainMessage.lineWidth = 550;
            m_mainMessage.transform.localScale = new Vector3(28, 28, 1);

            TweenAlpha pAlpha = m_mainMessage.GetComponent<TweenAlpha>();
            if (pAlpha != null)
            {
                pAlpha.Reset();
                pAlpha.Play(true);
            }
            

            // The label's relative height, cast to int, picks the backdrop height: 1 gives 90, 2
            // gives 110, anything else 130.
            int nRelvis = (int)m_mainMessage.relativeSize.y;
            switch (nRelvis)
            {
                case 1:
                    m_kSimpleBg1.transform.localScale = new Vector3(1000, 90, 1);
                    m_kSimpleBg2.transform.localScale = new Vector3(1000, 90, 1);
                    break;
                case 2:
                    m_kSimpleBg1.transform.localScale = new Vector3(1000, 110, 1);
                    m_kSimpleBg2.transform.localScale = new Vector3(1000, 110, 1);
                    break;
                default:
                    m_kSimpleBg1.transform.localScale = new Vector3(1000, 130, 1);
                    m_kSimpleBg2.transform.localScale = new Vector3(1000, 130, 1);
                    break;
            }


            Invoke("OnDestroy", 2.0f);
        }
        else
        {
            m_kSimpleMsgObj.SetActive(false);
            m_kMsgObj.SetActive(true);

            m_mainMessage.transform.localPosition = new Vector3(0, 27, -1);
            m_mainMessage.lineWidth = 440;
            m_mainMessage.transform.localScale = new Vector3(24, 24, 1);
        }

        // The extra button shows only when a callback exists; its caption is set either way.
        m_kExternMsgFunc = kExternFunc;
        m_kExternMsgBtn.SetActive(m_kExternMsgFunc != null);
        m_kBtnText.text = strExternText;
    }

    /// <summary>
    /// Chooses the layout from kBtnFunc and stores it for the main button. The extra button is
    /// hidden, and no automatic close is scheduled, even in the simple layout.
    /// </summary>
    public void Init(String strMainMessage, OnExternMsgBtnClick kBtnFunc)
    {
        if (kBtnFunc == null)
        {
            //中间的UI
            m_kSimpleMsgObj.SetActive(true);
            m_kMsgObj.SetActive(false);

            m_mainMessage.transform.localPosition = new Vector3(0, -182, -1);
            m_mainMessage.lineWidth = 550;
            m_mainMessage.transform.localScale = new Vector3(28, 28, 1);
        }
        else
        {
            m_kSimpleMsgObj.SetActive(false);
            m_kMsgObj.SetActive(true);

            m_mainMessage.transform.localPosition = new Vector3(0, 27, -1);
            m_mainMessage.lineWidth = 440;
            m_mainMessage.transform.localScale = new Vector3(24, 24, 1);
        }

        m_kExternMsgBtn.SetActive(false);
        m_mainMessage.text = strMainMessage;

        m_kMainBtnFunc = kBtnFunc;

    }

    void OnDestroy()
    {
        // Closing notifies UIManager and clears the info system's UI-shown flag before the
        // GameObject is destroyed.
        Singleton<UIManager>.Instance().OnCloseMessageUI();

        //UI关闭标志
        SYSInfoSystem.Instance().SetShowUIManage(false);
        Destroy(gameObject);
    }

    void onConfirm(GameObject go)
    {
        // Each button runs its callback only if one is stored. Any other click closes the box only
        // after Min_Life_Time frames; for example, a main-button click without a callback on frame
        // 10 is ignored, but on frame 25 it closes the box.
        if (go == m_kExternMsgBtn && m_kExternMsgFunc != null)
        {
            //执行回调(假定与角色名字无关)
            m_kExternMsgFunc();

            //防止后面外部又调用了他
            m_kExternMsgFunc = null;
        }
        else if (go == m_Button && m_kMainBtnFunc != null)
        {
            //执行回调(假定与角色名字无关)
            m_kMainBtnFunc();

            //防止后面外部又调用了他
            m_kMainBtnFunc = null;
        }
        else if (fOpentime < Min_Life_Time)
        {
            //清除计数器防止恨不得一键关闭
            return;
        }

        //未知原因消息框显示画面永远不消失的解决方法
        OnDestroy();
    }

    void OnReturn()
    {
        // Closes the box the same way onConfirm does.
        OnDestroy();
    }
}
