/*
 * Runs a character-creation screen where six hero buttons each pick a 3D model, then a name and an
 * optional invite code are checked and a create-character message is sent. Start wires the click
 * handlers, hides the models and buttons, and starts a coroutine that flies the buttons in after
 * one second. A button click runs OnSelectOneChar, which flies the buttons out, shows the portrait
 * and description, shows the model and chains PlayPose into a self-restarting PlayIdle loop. The
 * return button stops those coroutines by name and reverses the sequence through OnReSelectChar.
 * m_nCharSelected is the shared hero index that the animation, random-name and create steps all
 * read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using sanguoprotocol;
using System.Text.RegularExpressions;

public class UICharacterSelect : MonoBehaviour
{
    /// <summary>
    /// Values are used as indexes into UTF8String.m_kCharacterNameError in OnCreateCharOk, so their
    /// order must match that array.
    /// </summary>
    private enum NameError : int
    {
        NE_Short = 0,
        NE_Long = 1,
        NE_SensitiveWord = 2,
        NE_Count = 3,
    };

    /// <summary>
    /// Array order defines the hero index: OnCharBtnClick counts the clicked button's position
    /// here, and that index then selects the model, portrait, description, voice clip and random
    /// name.
    /// </summary>
    public GameObject[] m_kBtnChar = new GameObject[6]; // 主将按钮

    /// <summary>
    /// Indexed by the same hero number as m_kBtnChar; each model is expected to carry "fly",
    /// "pose", "idle0" and "idle1" animation clips.
    /// </summary>
    public GameObject[] m_kChar = new GameObject[6]; // 主将模型

    public GameObject m_kBtnCharSelectOK;

    /// <summary>
    /// Stays 0 until a hero button is clicked, so the name Start prefills is generated for hero 0.
    /// </summary>
    private int m_nCharSelected = 0;

    public GameObject m_kBtnReturn;

    public GameObject m_kBtnRandomName;
    public GameObject m_kTexChooseChar;

    public GameObject m_kBtnNameInputOK;
    public UIInput m_kCharName;
    public UIInput m_kInvite;
    public GameObject m_kCharBGGray;
    public GameObject m_kCharBGIcon;
    public GameObject m_kCharGBWords;

    public UITexture m_kTexCharHead;
    public UILabel m_kLabelWord;

    public GameObject m_kOBJInvite;

    #region audios
    public AudioClip m_kGBAudio;
    public AudioClip m_kBtnFlyAudio;
    public AudioClip m_kCharLanding;
    public AudioClip m_kCharBtnClickAudio;

    /// <summary>
    /// Shared by the button-fly, click and landing sounds; each assignment replaces the previous
    /// clip and restarts playback.
    /// </summary>
    private AudioSource m_kEnvSource;
    #endregion
    
    void Start()
    {
        foreach (GameObject kge in m_kBtnChar)
        {
            UIEventListener.Get(kge).onClick += OnCharBtnClick;
        }

        UIEventListener.Get(m_kBtnNameInputOK).onClick += OnCreateCharOk;
        UIEventListener.Get(m_kBtnReturn).onClick += OnBtnReturn;
        UIEventListener.Get(m_kBtnRandomName).onClick += OnBtnRandomName;

        // Models and hero buttons start hidden; charBtnFlyIn re-enables the buttons once
        // BtnFlyIn's one-second delay has passed.
        setAllCharActive(false);
        setCharBtnActive(false);

        StartCoroutine(BtnFlyIn());

        setFunctionBtnsActive(false);

        // Three AudioSources are added, and only the third is kept in m_kEnvSource.
        gameObject.AddComponent<AudioSource>();
        gameObject.AddComponent<AudioSource>();
        m_kEnvSource = gameObject.AddComponent<AudioSource>();
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_SCENE_BGM, "cityBG/CreateChar");

        // Korean and Japanese leave the name field empty, matching setFunctionBtnsActive, which
        // hides the random-name button for those languages.
        switch(Singleton<SdkInterface>.Instance().Data.Language)
        {
            case RegionLanguage.Korean:
            case RegionLanguage.Japanese:
                {
                    break;
                }
            default:
                {
                    m_kCharName.text = SYSNameSystem.Instance().GetRandomName(m_nCharSelected);
                    break;
                }
        }
        SetInvitObj(false);
    }

    private void SetInvitObj(bool bFlag)
    {
        // Any request to show the invite panel becomes a hide unless SYSInfoSystem reports id 1002
        // as opened.
        if (!SYSInfoSystem.Instance().IsOpened(1002))
            bFlag = false;
        m_kOBJInvite.SetActive(bFlag);
    }

    IEnumerator OnSelectOneChar(int nChar)
    {
        // 播放所有按钮的动画 
        charBtnFlyOut();
        // The model appears 0.9 seconds after the click in total: 0.4 here plus 0.5 after the
        // detail panel starts flying in.
        yield return new WaitForSeconds(0.4f);   // 等待动画完毕 (假设)

        // 设置界面详细信息
        setDetailSprite(nChar);

        // 左上角的文字、背景、和图片入
        selectedCharDetailFly(true);

        // 选中主将模型
        // select the character
        yield return new WaitForSeconds(0.5f);   // 等待动画完毕 (假设)

        setCharActive(m_nCharSelected, true);
        // 播放选中主将动画
        StartCoroutine("PlayPose", m_nCharSelected);
        m_kEnvSource.clip = m_kCharBtnClickAudio;
        m_kEnvSource.Play();
    }

    /// <summary>
    /// 重新选择主将
    /// </summary>
    /// <param name="nChar">主将编号</param>
    IEnumerator OnReSelectChar(int nChar)
    {
        // The wait below is the "fly" clip length plus 0.2 seconds, so the model finishes its exit
        // before it is hidden and the hero buttons return.
        float length = m_kChar[nChar].animation.GetClip("fly").length;
        m_kChar[nChar].animation.CrossFade("fly");
        Debug.Log("play 'pose', and wait for " + length.ToString() + "seconds");

        // 左上角的文字、背景、和图片出
        selectedCharDetailFly(false);

        yield return new WaitForSeconds(length);
        yield return new WaitForSeconds(0.2f);

        setCharActive(m_nCharSelected, false);
        playFunctionBtnsFly(false);
        charBtnFlyIn();
    }

    IEnumerator PlayIdle(int nChar)
    {
        string strAnim = "idle0";
        // Each loop picks idle0 or idle1 with equal chance.
        if (UnityEngine.Random.value < 0.5f)
        {
            strAnim = "idle1";
        }

        float length = m_kChar[nChar].animation.GetClip(strAnim).length;
        m_kChar[nChar].animation.CrossFade(strAnim);
        Debug.Log("play idle");

        yield return new WaitForSeconds(length);
        // Restarts itself by name after each clip, forming a loop that only
        // StopCoroutine("PlayIdle") in OnBtnReturn ends.
        StartCoroutine("PlayIdle", nChar);
    }

    IEnumerator PlayPose(int nChar)
    {
        float length = m_kChar[nChar].animation.GetClip("pose").length;
        m_kChar[nChar].animation.Play("pose");
        Debug.Log("play 'pose', and wait for " + length.ToString() + "seconds");

        // The landing sound and hero voice start 0.4 seconds into the pose.
        yield return new WaitForSeconds(0.4f);

        m_kEnvSource.clip = m_kCharLanding;
        m_kEnvSource.Play();
        string charSound = "charCreateScene/char" + nChar;
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_NPC, charSound, false);

        // The remaining wait is the clip length minus the 0.4 already spent, clamped at zero: a
        // 1.5 s pose waits 1.1 s more, and a 0.3 s pose waits 0.
        yield return new WaitForSeconds(Mathf.Max(length - 0.4f, 0f));

        // The function controls fly in only after the pose ends, and the idle loop starts at the
        // same moment.
        playFunctionBtnsFly(true);
        StartCoroutine("PlayIdle", nChar);
    }

    IEnumerator BtnFlyIn()
    {
        yield return new WaitForSeconds(1f);
        // 播放所有按钮从视角外进入屏幕的动画 
        charBtnFlyIn();
        m_kTexChooseChar.SetActive(true);
    }

    void charBtnFlyIn()
    {
        // The buttons are re-enabled before their animation replays, because Start hid them.
        setCharBtnActive(true);

        foreach (GameObject kBtn in m_kBtnChar)
        {
            ResourceMgr.ReplayAnimatioinForwards(kBtn, 1f);
        }
        m_kEnvSource.clip = m_kBtnFlyAudio;
        m_kEnvSource.Play();
    }

    /// <summary>
    /// The buttons are not deactivated here; only their animation is played backwards, so they stay
    /// active.
    /// </summary>
    void charBtnFlyOut()
    {
        foreach (GameObject kBtn in m_kBtnChar)
        {
            ResourceMgr.ReplayAnimatioinBackwards(kBtn, 1f, false);
        }
        m_kEnvSource.clip = m_kBtnFlyAudio;
        m_kEnvSource.Play();
    }

    void setCharBtnActive(bool bActive)
    {
        foreach (GameObject kBtn in m_kBtnChar)
        {
            kBtn.SetActive(bActive);
        }
    }

    void setAllCharActive(bool bActive)
    {
        foreach (GameObject kModel in m_kChar)    
        {
            kModel.SetActive(bActive);
        }
    }

    void setCharActive(int nIndex, bool bActive)
    {
        m_kChar[nIndex].SetActive(bActive);
    }

    /// <summary>
    /// Flying in activates every function control first; flying out only reverses their animations
    /// and hides the invite panel.
    /// </summary>
    void playFunctionBtnsFly(bool bIn)
    {
        if (bIn)
        {
            setFunctionBtnsActive(true);
            SetInvitObj(true);
            ResourceMgr.ReplayAnimatioinForwards(m_kBtnReturn, 2f);
            ResourceMgr.ReplayAnimatioinForwards(m_kBtnCharSelectOK, 2f);
            ResourceMgr.ReplayAnimatioinForwards(m_kCharName.gameObject, 2f);
            ResourceMgr.ReplayAnimatioinForwards(m_kBtnRandomName, 2f);
        }
        else
        {
            SetInvitObj(false);
            ResourceMgr.ReplayAnimatioinBackwards(m_kBtnReturn, 1f, false);
            ResourceMgr.ReplayAnimatioinBackwards(m_kBtnCharSelectOK, 1f, false);
            ResourceMgr.ReplayAnimatioinBackwards(m_kCharName.gameObject, 1f, false);
            ResourceMgr.ReplayAnimatioinBackwards(m_kBtnRandomName, 1f, false);
        }
    }

    void setFunctionBtnsActive(bool bActive)
    {
        m_kBtnReturn.SetActive(bActive);
        m_kBtnCharSelectOK.SetActive(bActive);
        m_kCharName.gameObject.SetActive(bActive);

        // The random-name button stays hidden in Korean and Japanese whatever bActive is.
        switch (Singleton<SdkInterface>.Instance().Data.Language)
        {
            case RegionLanguage.Korean:
            case RegionLanguage.Japanese:
                {
                    m_kBtnRandomName.SetActive(false);
                    break;
                }
            default:
                {
                    m_kBtnRandomName.SetActive(bActive);
                    break;
                }
        }
    }

    void selectedCharDetailFly(bool bInOrOut)
    {
        if(bInOrOut)
        {
            ResourceMgr.ReplayAnimatioinForwards(m_kCharBGGray, 1f);
            ResourceMgr.ReplayAnimatioinForwards(m_kCharBGIcon.gameObject, 1f);
            ResourceMgr.ReplayAnimatioinForwards(m_kCharGBWords.gameObject, 1f);

        }
        else
        {
            ResourceMgr.ReplayAnimatioinBackwards(m_kCharBGGray, 3f, false);
            ResourceMgr.ReplayAnimatioinBackwards(m_kCharBGIcon.gameObject, 4f, false);
            ResourceMgr.ReplayAnimatioinBackwards(m_kCharGBWords.gameObject, 4f, false);
        }
    }
    
    // 给界面详细信息附值
    void setDetailSprite(int nSelectedChar)
    {
        SetHeadTex(nSelectedChar);
    }

    void SetHeadTex(int nCharType)
    {
        string texName = SYSInfoSystem.Instance().GetCharBigHeadTexName(nCharType);
        string strWord = string.Empty;
        // Hero indexes 0 to 5 each have a description string; any other index clears the label.
        switch( nCharType )
        {
            case 0:
                strWord = ConstString.UI_CharCreate_Desc0;
                break;
            case 1:
                strWord = ConstString.UI_CharCreate_Desc1;
                break;
            case 2:
                strWord = ConstString.UI_CharCreate_Desc2;
                break;
            case 3:
                strWord = ConstString.UI_CharCreate_Desc3;
                break;
            case 4:
                strWord = ConstString.UI_CharCreate_Desc4;
                break;
            case 5:
                strWord = ConstString.UI_CharCreate_Desc5;
                break;
            default:
                strWord = string.Empty;
                break;
        }
        m_kLabelWord.text = strWord;
        // The label is scaled 28 for Simplified Chinese, Traditional Chinese and Japanese, and 24
        // for every other language.
        switch (Singleton<SdkInterface>.Instance().Data.Language)
        {
            case RegionLanguage.SimpleChinese:
            case RegionLanguage.TraditionalChinese:
            case RegionLanguage.Japanese:
            {
                m_kLabelWord.transform.localScale  = new Vector3(28, 28,0);
                break;
            }
            default :
            {
                m_kLabelWord.transform.localScale  = new Vector3(24, 24,0);
                break;
            }
        }       
        RenderUtility.LoadUITexture(m_kTexCharHead, texName, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        // Called after loading so the widget's size follows the loaded head texture.
        m_kTexCharHead.MakePixelPerfect();
    }

    void OnDestroy()
    {
        // Releases the background music that Start loaded under the same path.
        AudioPlayer.Instance().Release("cityBG/CreateChar");
    }

    void Update()
    {
        // Runs only after the name input's animation has stopped, while it is active and not below
        // y = -360, so it never fights the fly-in animation.
        if (m_kCharName.GetComponent<Animation>() != null
            && !m_kCharName.GetComponent<Animation>().isPlaying
            && m_kCharName.gameObject.activeSelf == true
            && m_kCharName.gameObject.transform.localPosition.y >= -360)
        {
            // A selected input moves up to y = 263, otherwise it returns to y = -264, and the
            // random-name button always follows 103 units to its right, e.g. (107.6, 263) while
            // selected.
            if (m_kCharName.GetSelectState())
            {
                m_kCharName.transform.localPosition = new Vector3(4.6f, 263, 0);
                m_kBtnRandomName.transform.localPosition = m_kCharName.transform.localPosition + new Vector3(103f, 0f, 0f);
            }
            else
            {
                m_kCharName.transform.localPosition = new Vector3(4.6f,-264f,0);
                m_kBtnRandomName.transform.localPosition = m_kCharName.transform.localPosition + new Vector3(103f, 0f, 0f);
            }
        }
    }

    void OnCharBtnClick(GameObject kGo)
    {
        // Clicks are ignored while any hero button is still animating or has no Animation
        // component, so a selection cannot start mid-fly.
        foreach (GameObject kChar in m_kBtnChar)
        {
            Animation kBtnAnim = kChar.GetComponent<Animation>();
            if (kBtnAnim == null || kBtnAnim.isPlaying)
            {
                return;
            }
        }

        int nCharType = 0;
        // Counts the buttons before the clicked one, e.g. the third button gives index 2.
        foreach (GameObject kChar in m_kBtnChar)
        {
            if (kGo == kChar)
            {
                break;
            }
            ++nCharType;
        }
        m_nCharSelected = nCharType;
        StartCoroutine(OnSelectOneChar(m_nCharSelected));

        m_kTexChooseChar.SetActive(false);
    }

    void OnCreateCharOk(GameObject kGo)
    {
        CSCreateChar kCreateMessage = new CSCreateChar();
        kCreateMessage.prototype = (int)ProtocolType.CS_CREATE_CHAR;
        kCreateMessage.avatar = m_nCharSelected;

        // Trimming removes only outer whitespace; whitespace inside the name is still caught by
        // the character check.
        kCreateMessage.name = m_kCharName.text.Trim();   

        // Contains '\s' " ' ? | * / [ ]
        Regex reg = new Regex(@"[\s\""\'?|*/\[\]]+");
        // The checks run in order (forbidden characters, minimum length GetNameLimit(0), maximum
        // length GetNameLimit(1), sensitive words); the first failure shows its notice and nothing
        // is sent.
        Match match = reg.Match(kCreateMessage.name);
        if (match.Success)    // 包含非法字符
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.InvalidName);
        }
        else if (kCreateMessage.name.Length < SYSInfoSystem.Instance().GetNameLimit(0))
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(UTF8String.m_kCharacterNameError[(int)NameError.NE_Short]);
        }
        else if (kCreateMessage.name.Length > SYSInfoSystem.Instance().GetNameLimit(1))
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(UTF8String.m_kCharacterNameError[(int)NameError.NE_Long]);
        }
        else if(Singleton<SYSSensitiveWord>.Instance().CheckSensitiveWord(kCreateMessage.name))
        {
            SYSInfoSystem.Instance().AddUIMessageNotice(UTF8String.m_kCharacterNameError[(int)NameError.NE_SensitiveWord]);
        }
        else
        {
            // With an empty invite field the create message is sent without any invite check.
            if (string.Equals(m_kInvite.text, string.Empty))
            {
                Game.Instance().GetNetMsgSender().Send(kCreateMessage, ProtocolType.CS_CREATE_CHAR);

                OnCreateCharacter();
            }
            else
            {
                int value=0;
                try
                {
                    // The invite code is digits followed by one check letter: the last character
                    // is dropped and the rest is parsed, so a one-character code or a non-numeric
                    // or overflowing prefix throws and shows the error notice.
                    value = Convert.ToInt32(m_kInvite.text.Substring(0, m_kInvite.text.Length - 1));
                }
                catch (Exception)
                {
                    SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Invite_ID_ERROOR);
                    return;
                }
                // Only a positive parsed number goes on to the checks below.
                if (value > 0)
                {
                    uint PlayID = PlayerData.Instance().GetPlayerID();
                    // The player's own code is player id plus avatar id times 100000000, e.g.
                    // avatar 2 and player 5 give 200000005, and entering it is rejected.
                    uint UserID = (uint)(PlayerData.Instance().GetCharAvatarID() * 100000000);
                    if (PlayID + UserID == value)
                    {
                        SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Invite_ID_ERROOR);
                        return;
                    }

                    // The check letter is the digit sum mod 26 taken as an offset from 'A' or 'a',
                    // so 200000005 has digit sum 7 and must end in 'H' or 'h'.
                    int TempValue = value;
                    int checkValue = 0;
                    do
                    {
                        checkValue += TempValue % 10;
                        TempValue /= 10;
                    } while(TempValue>0);
                    char TempChar = 'A';
                    char TempLowerChar = 'a';
                    TempChar = (char)(TempChar + (ushort)(checkValue % 26));
                    TempLowerChar = (char)(TempLowerChar + (ushort)(checkValue % 26));
                    if (TempChar == m_kInvite.text[m_kInvite.text.Length - 1] || TempLowerChar == m_kInvite.text[m_kInvite.text.Length - 1])
                    {
                        Game.Instance().GetNetMsgSender().Send(kCreateMessage, ProtocolType.CS_CREATE_CHAR);
                        //  id 即为邀请好友的 roleid
                        Singleton<SYSEventSystem>.Instance().SendGameEvent(466, value);

                        OnCreateCharacter();
                    }
                    else
                        SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.UI_Invite_ID_ERROOR);
                }
            }
        }
    }
	
    /// <summary>
    /// Reports the new role to the SDK right after the create message is sent, without waiting for
    /// a server reply, using the untrimmed name text.
    /// </summary>
    void OnCreateCharacter(  )
    {
        string serverID = SYSServerSystem.Instance().GetEntryServerID().ToString();
        string serverName = SYSServerSystem.Instance().GetSelectConnectInfo().m_strConnectName;
        string roleID = PlayerData.Instance().GetPlayerID().ToString();
        string roleName = m_kCharName.text;
        Singleton<SdkInterface>.Instance().CreateRole(serverID, serverName, roleID, roleName, string.Empty);  
    }

    void OnMSGCreateCharReturned(int nResult)
    {
        // Result 0 does nothing, 1 only logs the duplicate name, and any other value is ignored.
        if (nResult == 0)
        {
        }
        else if (nResult == 1)    // 角色名称已存在
        {
            Debug.LogError("the name your registering is existed!");
        }
    }
    

    void OnBtnRandomName(GameObject kGo)
    {
        // The generated name depends on the currently selected hero index.
        m_kCharName.text = SYSNameSystem.Instance().GetRandomName(m_nCharSelected);
    }

    void OnBtnReturn(GameObject kGo)
    {
        Debug.Log("stop");
        // Both coroutines were started by name, which is what lets StopCoroutine with a string
        // stop them before the exit sequence begins.
        StopCoroutine("PlayIdle");
        StopCoroutine("PlayPose");
        StartCoroutine(OnReSelectChar(m_nCharSelected));
    }
}
