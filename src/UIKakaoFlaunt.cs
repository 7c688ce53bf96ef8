/*
 * Shows a scrollable list of friends ranked by the friend system, lets the player pick one, and
 * after a confirmation sends that friend a message through the SDK. The message uses the key,
 * text, template id and picture set earlier by Fill. The LoadFriends coroutine builds the rows on
 * first enable, and Update hides rows scrolled far from view. OnFlauntClick stores the chosen row,
 * OnConfirm consumes it and starts the cooldown, and OnCancel drops it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIKakaoFlaunt : MonoBehaviour {
    public UIKakaoFlauntItem m_kItem = null;
    public GameObject m_kClose = null;
    public GameObject m_kGrid = null;
    public GameObject m_kPromptPanel;
    /// <summary>
    /// Rows in build order; LoadFriends resumes from its count, and click handling looks rows up
    /// here by button.
    /// </summary>
    List<UIKakaoFlauntItem> m_kFlaunts = new List<UIKakaoFlauntItem>();
    string m_kMessage;
    string m_kKey;
    string m_kTempID;
    byte[] m_kPicture;
    UIKakaoFlauntItem m_kClickItem;

    public GameObject m_kConfirm = null;
    public GameObject m_kCancel = null;

    /// <summary>
    /// Set once loading finishes, so later enables do not rebuild the list.
    /// </summary>
    bool m_bLoaded = false;

    /// <summary>
    /// Counters of visibility switches made by Update; they are only ever incremented.
    /// </summary>
    int deactivetime = 0;
    int activetime = 0;

    public GameObject m_kLabelPrompt = null;

    public GameObject m_kPanelConfirm = null;

    public GameObject m_kBtnConfirm = null;
    public GameObject m_kBtnCancel = null;

    public UILabel m_kCardName = null;

    // Use this for initialization
    void Awake()
    {
        UIEventListener.Get(m_kClose).onClick += OnClose;
        UIEventListener.Get(m_kBtnConfirm).onClick += OnConfirm;
        UIEventListener.Get(m_kBtnCancel).onClick += OnCancel;

        m_kPanelConfirm.SetActive(false);

        m_kLabelPrompt.SetActive(true);

    }

    void OnEnable()
    {
        if (!m_bLoaded)
        {
            StartCoroutine("LoadFriends");
        }
    }

    IEnumerator LoadFriends()
    {
        List<FriendPlayer_KK> rGameKK = Singleton<SYSFriendSystemKK>.Instance().GetFriendRanks();

        if (rGameKK != null)
        {
            int i = 0;
            // Starting at the current row count lets a run that was cut off by disabling the
            // object resume where it stopped when OnEnable restarts it.
            i = m_kFlaunts.Count;

           for (; i < rGameKK.Count; ++i)
            {
                GameObject go = NGUITools.AddChild(m_kGrid, m_kItem.gameObject);
                // Rows stack downward by index; e.g. cellHeight 100 puts row 3 at y = -300.
                go.transform.localPosition = new Vector3(0f, -m_kGrid.GetComponent<UIGrid>().cellHeight * i, 0f);
                UIKakaoFlauntItem item = go.GetComponent<UIKakaoFlauntItem>();

                Friend_KK rSdkKK = Singleton<SYSFriendSystemKK>.Instance().GetFriendAccountByAid(rGameKK[i].accountID);

                if (rSdkKK == null)
                {
                    continue;
                }
                item.Fill(rSdkKK.user_id, rSdkKK.profile_image_url, rSdkKK.nickname, rGameKK[i].maxZhanli);
                m_kFlaunts.Add(item);
                UIEventListener.Get(item.m_kButton.gameObject).onClick += OnFlauntClick;

                // Yields on indices 0, 10, 20 and so on, spreading instantiation across frames.
                if (i % 10 == 0)
                {
                    yield return null;
                }
            }
        }

        m_bLoaded = true;
    }

    void Update()
    {
        foreach (UIKakaoFlauntItem item in m_kFlaunts)
        {
            Vector3 pos = item.transform.localPosition;

            // A row stays active while its y plus the scroll parent's y is within 500 of zero;
            // e.g. a row at -700 with the parent at 400 gives |-300| < 500, so it shows.
            if (Mathf.Abs(pos.y + m_kGrid.transform.parent.localPosition.y) < 500f)
            {
                if (!item.gameObject.activeSelf)
                {
                    item.gameObject.SetActive(true);
                    activetime++;
                }
            }
            else
            {
                if (item.gameObject.activeSelf)
                {
                    item.gameObject.SetActive(false);
                    deactivetime++;
                }
            }
        }
    }

    void OnReturn()
    {
        OnClose(null);
    }

    void OnClose(GameObject go)
    {
        gameObject.SetActive(false);
    }

    void OnFlauntClick(GameObject go)
    {
        foreach (UIKakaoFlauntItem item in m_kFlaunts)
        {
            if (item.m_kButton.gameObject == go)
            {
                m_kClickItem = item;

                m_kPanelConfirm.SetActive(true);
                break;
            }
        }
    }

    void OnConfirm(GameObject go)
    {

        // Sends the stored content to the chosen row's account with an empty string argument, then
        // marks the flaunt cooldown, which every row's Update reads to disable its button.
        Singleton<SdkInterface>.Instance().CallSdkMethod(SdkExtensionMethod.KlKakaoSendMessage, m_kClickItem.GetAccount(), string.Empty, m_kTempID, m_kPicture, m_kKey, m_kMessage);
        Singleton<SYSFriendSystemKK>.Instance().SetFlauntCD(true);

        m_kClickItem = null;

        m_kPanelConfirm.SetActive(false);
    }

    void OnCancel(GameObject go)
    {
        m_kClickItem = null;
        m_kPanelConfirm.SetActive(false);
    }


    /// <summary>
    /// Stores the content that OnConfirm sends and hides the waiting label shown since Awake; the
    /// picture may be null.
    /// </summary>
    public void Fill(string key, string message, string tempid, byte[] pic = null)
    {
        m_kKey = key;

        m_kCardName.text = string.Format(ConstString.UI_KAKAO_FLAUNT_CARD, message);

        m_kMessage = message;

        m_kTempID = tempid;

       m_kPicture = pic;

        m_kLabelPrompt.SetActive(false);
    }
}
