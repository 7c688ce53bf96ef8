/*
 * Runs the loading screen: it shows a progress bar while the game starts up, and a speech bubble
 * cycles through 50 localized lines with a typewriter effect. Update waits until localized strings
 * and the SDK are ready, then runs Init once. Init loads the lines, starts the first bubble,
 * shortens the main camera's far plane and may open the SDK login view. Each frame the progress
 * bar follows the game's startup figures. Once startup finishes, the SetEndFlag coroutine ends the
 * screen: it restores the camera, tells the SceneController to start, and destroys this object 1.5
 * seconds later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIGameInit : MonoBehaviour
{
    private const int Max_Content_Num = 50;
    public GameObject m_kProgressBarRoot;
    public UISprite m_kProgress;
    public UILabel m_kProgressLabel;
    public UILabel m_kLabContent;
    public GameObject m_kTalkBgL;
    public GameObject m_kProgressObj;
    public GameObject m_kContinueBtn;
    public GameObject m_kFx;
    private SceneController m_kController;
    private GameObject m_kScene;
    private GameObject m_kUICamera;
    private int m_nIndex;
    /// <summary>
    /// Raised by StartTalk and by a click; it differs from m_nDialogFlag only while the bubble is
    /// growing.
    /// </summary>
    private int m_nCurFlag;
    private int m_nDialogFlag;
    private bool bIsTalking;
    private bool m_bEndFlag;
    private bool m_bInit;
    private bool bConnect;
    private int m_nSpeed = 30;
    private float fDefaultX = 462f;
    private float fDefaultY = 130f;
    private float m_curCameraFarPlane = -1f;
    private List<string> kDialogList = new List<string>();

    private void Awake()
    {
        this.m_kFx.SetActive(false);
    }

    private void Init()
    {
        // Builds keys 1 to 50 with two digits: i = 7 gives "UI_LoginTalk_Content07", and i = 12
        // gives "UI_LoginTalk_Content12".
        for (int i = 1; i < 51; i++)
        {
            if (i < 10)
            {
                this.kDialogList.Add(ConstString.Lan("UI_LoginTalk_Content0" + i));
            }
            else
            {
                this.kDialogList.Add(ConstString.Lan("UI_LoginTalk_Content" + i));
            }
        }
        UIEventListener.Get(this.m_kContinueBtn).onClick += new UIEventListener.VoidDelegate(this.OnBtnClick);
        // Talk starts before the scene lookups below, so the dialog runs even if one of them fails
        // and Init returns early.
        this.StartTalk();
        GameObject gameObject = GameObject.Find("Main Camera");
        if (gameObject == null)
        {
            return;
        }
        this.m_kController = (gameObject.GetComponent("SceneController") as SceneController);
        if (this.m_kController == null)
        {
            return;
        }
        this.m_kScene = GameObject.Find("Scene");
        if (this.m_kScene == null)
        {
            return;
        }
        this.m_kUICamera = GameObject.Find("UI_CAMERA_Prefab");
        if (this.m_kUICamera == null)
        {
            return;
        }
        // Saved so SetEndFlag can restore it; if Init returns before this line, the value stays -1
        // and no restore happens.
        this.m_curCameraFarPlane = Camera.main.farClipPlane;
        // Clips the 3D scene to a 10-unit slice past the near plane; for example, a near plane of
        // 0.3 gives a far plane of 10.3.
        Camera.main.farClipPlane = Camera.main.nearClipPlane + 10f;

        int KunlunInit = 0;
        // Any Kakao build, or the LINE Google Play channel, sets this flag, which blocks the login
        // view below.
        if (CSVUtility.IsKakao() || Singleton<SdkInterface>.Instance().Data.ChannelType == SdkSource.SelteNor_LINE_GooglePlay)
        {
            KunlunInit = 1;
        }
        // The login view opens only when the SDK is not logged in, the flag is 0, and the channel
        // is neither Kakao Google Play nor iOS_25PP.
        if (!Singleton<SdkInterface>.Instance().Data.IsSdkLogined
            && Singleton<SdkInterface>.Instance().Data.ChannelType != SdkSource.SelteNor_Kakao_GooglePlay
            && KunlunInit == 0
            && Singleton<SdkInterface>.Instance().Data.ChannelType != SdkSource.iOS_25PP)
        {
            Singleton<SdkInterface>.Instance().ShowLoginView();
        }
    }

    private void Start()
    {
        this._AdjustBackgroundImage(this.m_kContinueBtn);
    }

    private void Update()
    {
        // The debug button prefab loads only once, the first frame a LAN connection is reported.
        if (SYSServerSystem.Instance().BeConnectLan && !bConnect)
        {
            ResourceMgr.LoadUIResources("UI/UI_DebugBtn_Prefab");
            bConnect = true;
        }

        if (!this.m_bInit)
        {
            if (Game.Instance().IsUTF8StringReady && Singleton<SdkInterface>.Instance().Data.IsSdkInited)
            {
                this.Init();
                this.m_bInit = true;
            }
        }
        if (!this.m_bInit)
        {
            return;
        }
        // Once the effect is on, the end sequence is running, so no more progress or dialog
        // updates happen.
        if (this.m_kFx.activeSelf)
        {
            return;
        }
        this.UpdateInit();
        if (this.m_nCurFlag != this.m_nDialogFlag)
        {
            // Grows the bubble by a tenth of its full size each frame. From 0.01, the x scale
            // reaches 462.01 after 10 frames, which passes 462, so the text shows on the tenth
            // frame.
            this.m_kTalkBgL.gameObject.transform.localScale += new Vector3(this.fDefaultX / 10f, this.fDefaultY / 10f, 0f);
            if (this.m_kTalkBgL.gameObject.transform.localScale.x >= this.fDefaultX)
            {
                this.m_nCurFlag = this.m_nDialogFlag;
                this.ShowText();
            }
        }
        // The code treats the removal of the TypewriterEffect component as the end of the line,
        // then moves to the next index, ready for the next click.
        if (this.bIsTalking && this.m_kLabContent.GetComponent<TypewriterEffect>() == null)
        {
            this.bIsTalking = false;
            this.AddIndex();
        }
    }

    private void UpdateInit()
    {
        if (!Game.Instance().IsInitialized)
        {
            this.m_kProgress.fillAmount = Game.Instance().InitializationPercentage;
            this.m_kProgressLabel.text = Game.Instance().InitializationDesc;
            if (Game.Instance().InitializationDescPercentage >= 0f)
            {
                // For example, a description percentage of 0.456 shows "46%" after the
                // description.
                this.m_kProgressLabel.text = Game.Instance().InitializationDesc + Mathf.RoundToInt(Game.Instance().InitializationDescPercentage * 100f).ToString() + "%";
            }
        }
        else if (!this.m_bEndFlag)
        {
            // Runs once, because SetEndFlag sets m_bEndFlag before its first yield.
            base.StartCoroutine("SetEndFlag");
        }
    }

    private void StartTalk()
    {
        if (this.m_bEndFlag)
        {
            return;
        }
        base.gameObject.SetActive(true);
        this.m_kTalkBgL.gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
        // Any change in m_nCurFlag starts the growth in Update.
        this.m_nCurFlag++;
    }

    private void AddIndex()
    {
        // Wraps around: with 50 lines, index 49 goes back to 0.
        if (this.m_nIndex >= this.kDialogList.Count - 1)
        {
            this.m_nIndex = 0;
        }
        else
        {
            this.m_nIndex++;
        }
    }

    private void OnBtnClick(GameObject kGo)
    {
        // Clicks are ignored while a line is typing or the end sequence is playing. Otherwise the
        // bubble shrinks and grows again with the next line.
        if (this.bIsTalking)
        {
            return;
        }
        if (this.m_kFx.activeSelf)
        {
            return;
        }
        this.m_kLabContent.text = string.Empty;
        this.m_kTalkBgL.gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
        this.m_nCurFlag++;
    }

    private void ShowText()
    {
        // The label is hidden while its text changes and the typewriter component is added, then
        // shown again.
        this.m_kLabContent.gameObject.SetActive(false);
        this.m_kLabContent.text = this.kDialogList[this.m_nIndex];
        TypewriterEffect typewriterEffect = this.m_kLabContent.gameObject.AddComponent<TypewriterEffect>();
        typewriterEffect.charsPerSecond = this.m_nSpeed;
        this.m_kLabContent.gameObject.SetActive(true);
        this.bIsTalking = true;
    }

    private IEnumerator SetEndFlag()
    {
        AudioPlayer.Instance().Play(AUDIO_TYPE.AT_Login, "CupCountry/bgm/CountrySandbox",false,1f,null);
        this.m_bEndFlag = true;
        this.m_kProgressObj.SetActive(false);
        this.m_kLabContent.gameObject.SetActive(false);
        this.m_kTalkBgL.gameObject.SetActive(false);
        this.m_kContinueBtn.GetComponent<Animator>().enabled = true;
        this.m_kContinueBtn.GetComponent<DissolveMtlOverrider>().enabled = true;
        this.m_kFx.SetActive(true);
        // Restores the far plane only if Init saved it.
        if (this.m_curCameraFarPlane > 0f)
        {
            Camera.main.farClipPlane = this.m_curCameraFarPlane;
        }
        if (this.m_kController != null)
        {
            this.m_kController.SetStartFlag();
        }
        // Lets the effect and the continue-button animation run 1.5 seconds before this object is
        // destroyed.
        yield return new WaitForSeconds(1.5f);
        UnityEngine.Object.Destroy(base.gameObject);
        yield break;
    }

    private void _AdjustBackgroundImage(GameObject bg)
    {
		// Compares the screen with a 960x640 reference on each axis.
		float orthRate = (float)Screen.width / 960.0f;
		float rate = (float)Screen.height / 640.0f;
		// A screen narrower than 3:2 scales the background by the UI camera's orthographic size.
		if(orthRate < rate)
        {
            GameObject cameraObj = GameObject.Find("UI_CAMERA_Prefab");
			if(cameraObj == null)
                return;
            UISingleCamera uiCameraScript = (cameraObj.GetComponent("UISingleCamera") as UISingleCamera);
            bg.transform.localScale = new Vector3(960f * uiCameraScript.m_kCam.orthographicSize, 640f * uiCameraScript.m_kCam.orthographicSize, 1);
        }
        else
        {
            // Otherwise the width is worked out at a 640 height, with integer division: 1920x1080
            // gives 1137, and then 1137 * 640 / 960 gives 758.
            int nScreenWidth = Screen.width * 640 / Screen.height;
            int nScreenHeight = nScreenWidth * 640 / 960;
            bg.transform.localScale = new Vector3(nScreenWidth, nScreenHeight, 1f);
        }
    }

}
