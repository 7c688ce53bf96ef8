/*
 * Plays a looping intro dialogue. StartTalk or a continue click collapses the bubble and raises
 * m_nCurFlag; Update then grows the bubble back over ten frames and calls ShowText, which types
 * the current line with a TypewriterEffect. When the label loses that effect, the line counts as
 * done and the index advances, wrapping after the fiftieth line. SetEndFlag hides the panel and
 * can block further StartTalk calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILoginTalk : MonoBehaviour 
{
    const int Max_Content_Num = 50;

    public UILabel m_kLabContent;
    public GameObject m_kTalkBgL;

    public GameObject m_kContinueBtn;
    public GameObject m_kStartBtn;

    public int m_nIndex = 0;                        //第几个对话
    /// <summary>
    /// Update grows the bubble while m_nCurFlag differs from m_nDialogFlag; StartTalk and
    /// OnBtnClick raise m_nCurFlag and the finished growth sets it back.
    /// </summary>
    private int m_nCurFlag = 0;                     //当前窗口打开标识
    private int m_nDialogFlag = 0;                  //对话激活标识
    private int m_nSpeed = 30;                      //对话文字的播放速度，这个敏感的设计要考虑播放语音
    private float fDefaultX = 462f;               //对话框的默认长度
    private float fDefaultY = 130f;               //对话框的默认高度
    private bool bIsTalking = false;                //是否里正在打字状态
    private bool m_bEndFlag = false;


    /// <summary>
    /// Filled in Awake with the fifty ConstString lines in order and indexed by m_nIndex.
    /// </summary>
    private List<string> kDialogList = new List<string>();

    void Awake()
    {
        #region "对话语句"
        kDialogList.Add(ConstString.UI_LoginTalk_Content01);
        kDialogList.Add(ConstString.UI_LoginTalk_Content02);
        kDialogList.Add(ConstString.UI_LoginTalk_Content03);
        kDialogList.Add(ConstString.UI_LoginTalk_Content04);
        kDialogList.Add(ConstString.UI_LoginTalk_Content05);
        kDialogList.Add(ConstString.UI_LoginTalk_Content06);
        kDialogList.Add(ConstString.UI_LoginTalk_Content07);
        kDialogList.Add(ConstString.UI_LoginTalk_Content08);
        kDialogList.Add(ConstString.UI_LoginTalk_Content09);
        kDialogList.Add(ConstString.UI_LoginTalk_Content10);
        kDialogList.Add(ConstString.UI_LoginTalk_Content11);
        kDialogList.Add(ConstString.UI_LoginTalk_Content12);
        kDialogList.Add(ConstString.UI_LoginTalk_Content13);
        kDialogList.Add(ConstString.UI_LoginTalk_Content14);
        kDialogList.Add(ConstString.UI_LoginTalk_Content15);
        kDialogList.Add(ConstString.UI_LoginTalk_Content16);
        kDialogList.Add(ConstString.UI_LoginTalk_Content17);
        kDialogList.Add(ConstString.UI_LoginTalk_Content18);
        kDialogList.Add(ConstString.UI_LoginTalk_Content19);
        kDialogList.Add(ConstString.UI_LoginTalk_Content20);
        kDialogList.Add(ConstString.UI_LoginTalk_Content21);
        kDialogList.Add(ConstString.UI_LoginTalk_Content22);
        kDialogList.Add(ConstString.UI_LoginTalk_Content23);
        kDialogList.Add(ConstString.UI_LoginTalk_Content24);
        kDialogList.Add(ConstString.UI_LoginTalk_Content25);
        kDialogList.Add(ConstString.UI_LoginTalk_Content26);
        kDialogList.Add(ConstString.UI_LoginTalk_Content27);
        kDialogList.Add(ConstString.UI_LoginTalk_Content28);
        kDialogList.Add(ConstString.UI_LoginTalk_Content29);
        kDialogList.Add(ConstString.UI_LoginTalk_Content30);
        kDialogList.Add(ConstString.UI_LoginTalk_Content31);
        kDialogList.Add(ConstString.UI_LoginTalk_Content32);
        kDialogList.Add(ConstString.UI_LoginTalk_Content33);
        kDialogList.Add(ConstString.UI_LoginTalk_Content34);
        kDialogList.Add(ConstString.UI_LoginTalk_Content35);
        kDialogList.Add(ConstString.UI_LoginTalk_Content36);
        kDialogList.Add(ConstString.UI_LoginTalk_Content37);
        kDialogList.Add(ConstString.UI_LoginTalk_Content38);
        kDialogList.Add(ConstString.UI_LoginTalk_Content39);
        kDialogList.Add(ConstString.UI_LoginTalk_Content40);
        kDialogList.Add(ConstString.UI_LoginTalk_Content41);
        kDialogList.Add(ConstString.UI_LoginTalk_Content42);
        kDialogList.Add(ConstString.UI_LoginTalk_Content43);
        kDialogList.Add(ConstString.UI_LoginTalk_Content44);
        kDialogList.Add(ConstString.UI_LoginTalk_Content45);
        kDialogList.Add(ConstString.UI_LoginTalk_Content46);
        kDialogList.Add(ConstString.UI_LoginTalk_Content47);
        kDialogList.Add(ConstString.UI_LoginTalk_Content48);
        kDialogList.Add(ConstString.UI_LoginTalk_Content49);
        kDialogList.Add(ConstString.UI_LoginTalk_Content50);

        #endregion
    }

    void Start()
    {
        UIEventListener.Get(m_kContinueBtn).onClick += OnBtnClick;

        // Scales the continue button with the shared 960x640 fit; when the UI camera is missing in
        // the tighter-width case, no scaling is applied.
        _AdjustBackgroundImage(m_kContinueBtn);
    }

    void Update()
    {
        if (m_nCurFlag != m_nDialogFlag)
        {
            // Each frame adds a tenth of the target size: starting from 0.01, x reaches 462.01
            // after ten frames (y 130.01), so the opening speed depends on frame rate.
            m_kTalkBgL.gameObject.transform.localScale += new Vector3(fDefaultX / 10.0f, fDefaultY / 10.0f,0); 
            if (m_kTalkBgL.gameObject.transform.localScale.x >= fDefaultX)
            {
                m_nCurFlag = m_nDialogFlag;
                // The flags are equal again before ShowText, so the growth and typing start once
                // per request.
                ShowText();
            }
        }

        if (bIsTalking)
        {
            // A typed line counts as finished once the label no longer carries a TypewriterEffect
            // component; the index then moves to the next line.
            if (m_kLabContent.GetComponent<TypewriterEffect>() == null)
            {
                bIsTalking = false;
                AddIndex();
            }
        }
    }

    public void StartTalk()
    {
        // After SetEndFlag(true) the dialogue cannot be restarted.
        if (m_bEndFlag)
            return;
        
        gameObject.SetActive(true);
        // Collapses the bubble to near zero so Update can grow it back.
        m_kTalkBgL.gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
        m_nCurFlag += 1;
    }

    private void AddIndex()
    {
        // Wraps to the first line after the last: with 50 lines, index 49 goes back to 0.
        if (m_nIndex >= kDialogList.Count - 1)
        {
            m_nIndex = 0;
        }
        else
        {
            m_nIndex += 1;
        }
    }

    private void OnBtnClick(GameObject kGo)
    {
        // Clicks while a line is still typing are ignored; otherwise the text is cleared and the
        // bubble reopens to show the line at m_nIndex, which Update has already advanced.
        if (bIsTalking)
            return;

        m_kLabContent.text = string.Empty;
        m_kTalkBgL.gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
        m_nCurFlag += 1;
    }
    private void ShowText()
    {
        // The label is deactivated while the new text and the TypewriterEffect are attached, then
        // reactivated; typing runs at m_nSpeed characters per second.
        m_kLabContent.gameObject.SetActive(false);
        m_kLabContent.text = kDialogList[m_nIndex];

        TypewriterEffect kTypeWriter = m_kLabContent.gameObject.AddComponent<TypewriterEffect>();
        kTypeWriter.charsPerSecond = m_nSpeed;
        m_kLabContent.gameObject.SetActive(true);

        bIsTalking = true;
    }

    public void SetEndFlag(bool flag)
    {
        // Hides the panel in either case; only true blocks StartTalk.
        m_bEndFlag = flag;
        gameObject.SetActive(false);
    }


    //可伸缩处理2
    void _AdjustBackgroundImage(GameObject bg)
    {
        // Same 960x640 fit as the login screen: at 1280x720 the else branch gives scale (1137,
        // 758, 1) after integer division.
        float widthScale = Screen.width / 960f;
        float heightScale = Screen.height / 640f;

        if (widthScale < heightScale)
        {
            GameObject obj = GameObject.Find("UI_CAMERA_Prefab");
            if (obj == null)
                return;
            UISingleCamera kCam = obj.GetComponent("UISingleCamera") as UISingleCamera;
            bg.transform.localScale = new Vector3(960 * kCam.m_kCam.orthographicSize, 640 * kCam.m_kCam.orthographicSize, 1f);
        }
        else
        {
            int p_fitWide = (Screen.width * 640 / Screen.height);
            int p_fitHigh = p_fitWide * 640 / 960;
            bg.transform.localScale = new Vector3(p_fitWide, p_fitHigh, 1);
        }
    }
}
