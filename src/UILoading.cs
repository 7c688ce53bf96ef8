/*
 * Drives a loading screen whose displayed percentage mixes a timed progress value with real
 * progress received through MessageHelper. SetType must be called to pick mode 0 (battle) or 1
 * (city/travel) and to run InitUI, which records the start time and clears m_bFinish. Update
 * computes the shown percent each frame until real progress reaches 1 after the timed value passes
 * 1, and then marks the load finished. The loading object is then cleared by auto-destroy, by the
 * LoadingFinish coroutine in mode 1, by a tap on the fullscreen collider, or by the
 * MN_DestroyLoading message.
 */
using UnityEngine;
using System.Collections;

public class UILoading : MonoBehaviour
{
	public GameObject	m_kFullScreenCollider;
	public GameObject	m_kContinue;
	public UILabel		m_kPercent;
	public UILoadingType2 m_kType2;

    public GameObject m_kPanel3;

    public GameObject m_kObjContinue;
    public GameObject m_kObjPanelSP;
    public GameObject m_kObjBgCity;
    public GameObject m_kObjBgBroder;

    public GameObject m_kFx01;
    public GameObject m_kFx02;
    public GameObject m_kFx03;
	public GameObject m_kTexBg;

    bool        m_bAutoDestroy;
    int         m_nType;
    bool        bAniFinish = false;

	float		m_fStartTime;
	/// <summary>
	/// This is the duration of the timed progress in seconds. At 0.0001 the timed value passes 1
	/// almost at once (0.01 s after start gives 100), so the display in effect follows real
	/// progress.
	/// </summary>
	float		m_fBaseTime = 0.0001f;

	bool		m_bFinish;
	float		m_fRealLoadingPercent;

    void Awake()
    {
        // Both listeners are added in Awake and removed in OnDestroy.
        MessageHelper.AddListener<float>(MessageName.MN_LevelLoadedPercent, OnMSGLevelLoadedPercent);
        MessageHelper.AddListener(MessageName.MN_DestroyLoading, OnDestroyLoading);
    }

    void Start()
    {
        UIEventListener.Get(m_kFullScreenCollider).onClick += onClose;
    }

    void OnDestroy()
    {
        // Activating the scene objects here covers the case where the screen is destroyed before
        // Update has done it.
        Game.Instance().ActivateSceneInitObject();
        MessageHelper.RemoveListener<float>(MessageName.MN_LevelLoadedPercent, OnMSGLevelLoadedPercent);
        MessageHelper.RemoveListener(MessageName.MN_DestroyLoading, OnDestroyLoading);
    }

	void Update()
	{
		if (!m_bFinish)
    	{
			// 目前的时间

            float fPercent = UnityEngine.Mathf.Abs(Time.time - m_fStartTime) / m_fBaseTime;    
			float fActPercent = 0;
			// Approximately is used so that a real value just short of 1 because of float error
			// still counts as complete.
			if( UnityEngine.Mathf.Approximately( 1, m_fRealLoadingPercent) && fPercent > 1 )
			{
				//静态旅游前  强制结束
				fActPercent = 1;
				m_bFinish = true;		
                // Without auto-destroy, a continue prompt appears and the player must tap the
                // collider, which is handled by onClose.
                if (!m_bAutoDestroy)
                {
                    m_kContinue.SetActive(true);
                }
                if (m_nType == 1)
                {
                    m_kFx02.SetActive(false);
                    StartCoroutine("LoadingFinish");

                    Game.Instance().ActivateSceneInitObject();
                }			
			}
			else if( m_fRealLoadingPercent >= 1.0f * Game.LOAD_SCENE_RATIO && fPercent > 1 )
			{
                // 场景加载完了，等待一点时间，直接激活场景          
                if (m_nType != 0)
                {
                    // In mode 1 the bar stays at 0 in this range until SetAniFinish runs, 1.5 s
                    // after InitUI. In both modes ActivateSceneInitObject is called on every frame
                    // while this branch holds.
                    if (bAniFinish)
                    {
                        fActPercent = m_fRealLoadingPercent;
                        Game.Instance().ActivateSceneInitObject();
                    }
                    
                }
                else
                {
                    fActPercent = m_fRealLoadingPercent;
                    Game.Instance().ActivateSceneInitObject();
                }
			}	
			else if( fPercent > m_fRealLoadingPercent )
			{
				//低于真实进度 看着真实进度
                fActPercent = m_fRealLoadingPercent;
			}
			else
			{
				//读条和真实进度相符
                fActPercent = fPercent;
			}
            // The value is truncated, not rounded: 0.576 displays as 57%.
            m_kPercent.text = "Loading... " +((int)(fActPercent * 100)).ToString() + "%";
			         
            m_kType2.SetPercent(fActPercent);
        }
        else
        {
            // 场景已经全部加载完了
        	if(m_bAutoDestroy)
        	{
        		// In mode 0 ClearLoadingObject is called on each Update after finishing. Mode 1
        		// relies on the LoadingFinish coroutine instead.
        		if (m_nType == 0)
        		{
        			Game.Instance().ClearLoadingObject();
        		}
                else if (m_nType == 1)
                {
                   
                }
        		
        	}
		}
	}

    /// <summary>
    /// The steps are spaced 0.3, 0.2 and 0.5 s apart, so the object is cleared about 1 s after the
    /// coroutine starts.
    /// </summary>
    IEnumerator LoadingFinish()
    {
        yield return new WaitForSeconds(0.3f);
        m_kObjBgCity.SetActive(false);
        m_kPercent.gameObject.SetActive(false);
        m_kFx03.SetActive(true);

        yield return new WaitForSeconds(0.2f);
        ResourceMgr.ReplayAnimatioinForwards(m_kObjBgBroder, 1.2f);

        yield return new WaitForSeconds(0.5f);
        Game.Instance().ClearLoadingObject();
    }

	/// <summary>
	/// 场景加载进度
    // scene加载和initobject加载进度，0.5-0.5分配
	/// </summary>
	/// <param name="fPercent"></param>
    void OnMSGLevelLoadedPercent(float fPercent) 
    {
        Debug.Log("OnMSGLevelLoadedPercent " + fPercent);
		// Values above 1 are clamped to 1, but values below 0 pass through unchanged.
		if( fPercent > 1 )
		{
			// 保险
			m_fRealLoadingPercent = 1;
		}
		else
		{
			m_fRealLoadingPercent = fPercent;
		}
	}

	void OnDestroyLoading()
	{
		Game.Instance().ClearLoadingObject();
	}    

    void InitUI()
    {
        int nIndex = 1;
        // This counts contiguous CSVLoading ids starting at 1. With ids 1 to 5 present, the loop
        // stops at 6 and nIndex becomes 5, so Next(1, 6) picks from 1 to 5. If id 1 is missing,
        // Next(1, 1) returns 1.
        while (CSVLoading.Instance().GetItem(nIndex) != null)
        {
            nIndex++;
        }
        nIndex--;

        System.Random kRand = new System.Random();
        int nId = kRand.Next(1, nIndex + 1);
        m_kType2.Show(nId);
        m_kType2.SetPercent(0);
        m_kType2.gameObject.SetActive(true);
		SYSInfoSystem.Instance().AdjustBackgroundImage(m_kTexBg);

        if (m_nType == 0)
        {
            m_kPercent.gameObject.SetActive(true);
            m_kPercent.pivot = UIWidget.Pivot.Right;
            m_kObjPanelSP.SetActive(false);
            m_kPanel3.SetActive(true);
        }
        else if (m_nType == 1)
        {

            ShowFx();

            m_kObjPanelSP.SetActive(true);
            // Mode 1 hides the tip panel that was shown just above.
            m_kType2.gameObject.SetActive(false);
            m_kContinue.SetActive(false);
            m_kPercent.gameObject.SetActive(true);
            m_kPercent.pivot = UIWidget.Pivot.Center;
            m_kPercent.gameObject.transform.localPosition = new Vector3(0, 12, -15);
            Invoke("SetAniFinish", 1.5f);
        }
       
        m_fStartTime = Time.time;
        m_bFinish = false;
	}

    void ShowFx()
    {
        m_kFx02.SetActive(true);
    }

    void SetAniFinish()
    {
        bAniFinish = true;
    }

    void onClose(GameObject kGo)
    {
        // A tap does nothing until loading has finished, and the flag is cleared before the object
        // is cleared.
        if (m_bFinish)
        {
            m_bFinish = false;
            Game.Instance().ClearLoadingObject();
        }
	}
    
    public void EnableAutoDestroy()
    {
    	if(!m_bAutoDestroy)
    	{
    		m_bAutoDestroy = true;
    	}
    }

    //类型 //0战斗界面 1进入城市，旅游
    public void SetType(int nType = 0)
    {
        // Type 1 always forces auto-destroy.
        m_nType = nType;
        if (m_nType == 1)
        {
            m_bAutoDestroy = true;
        }
        InitUI();
    }
}
