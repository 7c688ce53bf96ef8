using System.Collections;
using UnityEngine;

/// <summary>
/// Scenes: loading one behind the loading screen, the scene's init objects, and the scene-wide
/// parts (battlefields, shadows, guide) that the scene's objects reach through Game.
/// </summary>
public partial class Game
{
    ELevel m_eCurScene = ELevel.LVL_Start;
    bool m_bLoadingScene = false;
    GameObject m_kLoadingObject = null;
    GameObject m_kSceneInitObject = null;
    Battlefield m_kBattlefield = null;
    CupCountryBattlefield m_kCupCountryBattlefield = null;
    ShadowPool m_kShadowPool = null;
    UIGuide m_kGuide = null;

    public ELevel GetCurScene()
    {
        return m_eCurScene;
    }

    public bool IsLoadingScene()
    {
        return m_bLoadingScene;
    }

    /// <summary>
    /// Leaves the current scene for eLevel. bShowLoading puts the loading screen up (nLoadingType:
    /// 0 battle, 1 entering a city); bClearUI closes every panel first.
    /// </summary>
    public void LoadScene(ELevel eLevel, bool bShowLoading, bool bClearUI, int nLoadingType = 0)
    {
        if (IsCityScene(m_eCurScene))
        {
            SYSInfoSystem.Instance().SetLastScene(m_eCurScene);
        }
        if (bClearUI)
        {
            Singleton<UIManager>.Instance().ClearUI();
        }
        if (bShowLoading)
        {
            ShowLoading(nLoadingType);
        }
        m_bLoadingScene = true;
        StartCoroutine(LoadSceneAsync(eLevel));
    }

    public void LoadLastCityScene()
    {
        LoadScene(SYSInfoSystem.Instance().GetLastScene(), true, false, 1);
    }

    static bool IsCityScene(ELevel eLevel)
    {
        return eLevel == ELevel.LVL_Town || eLevel == ELevel.LVL_Jinzhou || eLevel == ELevel.LVL_Junying
            || eLevel == ELevel.LVL_Guild_Day || eLevel == ELevel.LVL_Guild_Night;
    }

    void ShowLoading(int nLoadingType)
    {
        ClearLoadingObject();
        m_kLoadingObject = ResourceMgr.LoadUIResources("UI/UI_LOADING_Prefab");
        if (m_kLoadingObject == null)
        {
            return;
        }
        DontDestroyOnLoad(m_kLoadingObject);
        UILoading kLoading = m_kLoadingObject.GetComponent<UILoading>();
        if (kLoading != null)
        {
            kLoading.SetType(nLoadingType);
        }
    }

    IEnumerator LoadSceneAsync(ELevel eLevel)
    {
        Debug.Log("Loading scene " + eLevel);
        AsyncOperation kOp = Application.LoadLevelAsync(eLevel.ToString());
        while (!kOp.isDone)
        {
            MessageHelper.Broadcast<float>(MessageName.MN_LevelLoadedPercent, kOp.progress * LOAD_SCENE_RATIO);
            yield return null;
        }
        m_eCurScene = eLevel;
        MessageHelper.Broadcast<float>(MessageName.MN_LevelLoadedPercent, LOAD_SCENE_RATIO);

        // The scene's own objects come with it, inactive until the loading screen lets them go.
        m_kSceneInitObject = ResourceMgr.LoadResource<GameObject>("Scene/" + eLevel + "_Init", true);
        if (m_kSceneInitObject != null)
        {
            m_kSceneInitObject.SetActive(m_kLoadingObject == null);
        }
        m_bLoadingScene = false;
        MessageDispatcher.Instance().FireSceneChanged(eLevel);
        // The quality settings of the scene (fog, water) follow it (QualityManager).
        MessageHelper.Broadcast<ELevel>(MessageName.MN_SceneChanged, eLevel);
        // The scripts hear of the new scene as the engine's OnLevelWasLoaded would tell them.
        Singleton<ScriptMgr>.Instance().OnLevelWasLoadedCall((int)eLevel);
        if (m_kLoadingObject == null)
        {
            MessageHelper.Broadcast<float>(MessageName.MN_LevelLoadedPercent, 1.0f);
        }
        Debug.Log("Scene " + eLevel + " loaded");
    }

    public void ActivateSceneInitObject()
    {
        if (m_kSceneInitObject != null && !m_kSceneInitObject.activeSelf)
        {
            m_kSceneInitObject.SetActive(true);
        }
    }

    public void ClearLoadingObject()
    {
        if (m_kLoadingObject != null)
        {
            Destroy(m_kLoadingObject);
            m_kLoadingObject = null;
        }
    }

    public Battlefield GetBattlefield()
    {
        return m_kBattlefield;
    }

    public void SetCupCountryBattlefield(CupCountryBattlefield kBattlefield)
    {
        m_kCupCountryBattlefield = kBattlefield;
    }

    /// <summary>
    /// A nation-war fight: its data stays with SYSCupCountrySystem, where the battle scene reads it.
    /// </summary>
    public void LoadCupCountryBattleScene(sanguoprotocol.CCBattleData kBattleData)
    {
        Debug.Log("Nation war battle: " + kBattleData.fromCreatures.Count + " against " + kBattleData.tarCreatures.Count);
        LoadScene(ELevel.LVL_CupCountryBattleField, true, false, 0);
    }

    public ShadowPool GetShadowPool()
    {
        if (m_kShadowPool == null)
        {
            GameObject kGo = new GameObject("ShadowPool");
            kGo.transform.parent = transform;
            m_kShadowPool = kGo.AddComponent<ShadowPool>();
        }
        return m_kShadowPool;
    }

    public UIGuide GetGuide()
    {
        if (m_kGuide == null)
        {
            m_kGuide = gameObject.AddComponent<UIGuide>();
        }
        return m_kGuide;
    }
}
