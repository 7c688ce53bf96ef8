/*
 * Picks a rendering quality level and applies it through shader keywords, Unity quality settings,
 * the target frame rate and an active player cap, then saves it in ConfigSystem. With no saved
 * level, the constructor picks a level from hardware specs. On each accepted scene change after
 * the first, the average frame rate since the previous change is then measured, and the level
 * drops one step if it fell below AcceptableFramerate. Frames are counted in Update, so the
 * measurement relies on Update being called every frame. Scene changes, received through a message
 * listener, also set fog and water rendering to match the level.
 */
using UnityEngine;

class QualityManager : Singleton<QualityManager>
{
    public QualityLevel CurrentQualityLevel;

    /// <summary>
    /// Frames counted since m_enterTime; both are reset together on each scene change after the
    /// first.
    /// </summary>
    private int m_frameCount = 0;
    private float m_enterTime = 0.0f;
    /// <summary>
    /// True until the first accepted scene change, which neither measures nor resets the counters.
    /// </summary>
    private bool m_firstScene = true;
    /// <summary>
    /// Set only when no saved level exists. SetQualityLevel saves every applied level, so a later
    /// construction normally loads it and skips measuring.
    /// </summary>
    private bool _needToApproxQualityLevel;

    /// <summary>
    /// Average frames per second below which ApproxQualityLevel drops one level.
    /// </summary>
    public int AcceptableFramerate = 15;
    /// <summary>
    /// Overwritten by SetQualityLevel: 15 for Low and Medium, 30 for High.
    /// </summary>
    public int MaxActivePlayer = 15;

    public QualityManager()
    {
        // A stored 0 means no level was saved. GetInt also returns 0 on a type mismatch, which
        // leads to the same hardware check.
        QualityLevel qualityLevel = (QualityLevel)Singleton<ConfigSystem>.Instance().GetInt(ConfigSystem.ConfigType.Effect_Quality, 0);
        if (qualityLevel != 0)
        {
            // A saved level is kept as is; the frame-rate check runs only for a hardware-picked
            // level.
            _needToApproxQualityLevel = false;
        }
        else
        {
            _needToApproxQualityLevel = true;
            int memorySize = SystemInfo.graphicsMemorySize;
            int processorCount = SystemInfo.processorCount;
            int systemMemorySize = SystemInfo.systemMemorySize;
            // High needs at least 6 cores, 512 MB of graphics memory and 2048 MB of system memory.
            // E.g. 8 cores, 1024 MB and 1536 MB falls to Medium because of system memory.
            if (processorCount >= 6 && memorySize >= 512 && systemMemorySize >= 2048)
                qualityLevel = QualityLevel.High;
            else
            {
                qualityLevel = QualityLevel.Medium;
            }
        }
        Debug.Log("Screen Width: " + Screen.width + " Screen Height: " + Screen.height + " Fillrate: " + SystemInfo.graphicsPixelFillrate + " Shader Level: " + SystemInfo.graphicsShaderLevel + " Memory Size: " + SystemInfo.graphicsMemorySize + " Processor Count: " + SystemInfo.processorCount + " Quality: " + (int)qualityLevel);
        SetQualityLevel(qualityLevel);

        MessageHelper.AddListener<ELevel>(MessageName.MN_SceneChanged, OnSceneChange);
    }

    public void Update()
    {
        if (_needToApproxQualityLevel)
        {
            m_frameCount++;
        }
    }

    public QualityLevel GetQualityLevel()
    {
        return CurrentQualityLevel;
    }

    /// <summary>
    /// Does nothing when the level is unchanged, so repeated calls neither reapply settings nor
    /// rewrite the saved value.
    /// </summary>
    public void SetQualityLevel(QualityLevel quality)
    {
        if (quality != CurrentQualityLevel) 
        {
            CurrentQualityLevel = quality;

            // High enables both MID_QUALITY and HIGH_QUALITY, so shader variants keyed on
            // MID_QUALITY stay on at High. An unknown value falls back to the Low keywords.
            switch (CurrentQualityLevel)
            {
                case QualityLevel.Low:
                    Shader.EnableKeyword("LOW_QUALITY");
                    Shader.DisableKeyword("MID_QUALITY");
                    Shader.DisableKeyword("HIGH_QUALITY");
                    break;
                case QualityLevel.Medium:
                    Shader.DisableKeyword("LOW_QUALITY");
                    Shader.EnableKeyword("MID_QUALITY");
                    Shader.DisableKeyword("HIGH_QUALITY");
                    break;
                case QualityLevel.High:
                    Shader.DisableKeyword("LOW_QUALITY");
                    Shader.EnableKeyword("MID_QUALITY");
                    Shader.EnableKeyword("HIGH_QUALITY");
                    break;
                default:
                    Debug.LogError("Current quality level is not supported!");
                    Shader.EnableKeyword("LOW_QUALITY");
                    Shader.DisableKeyword("MID_QUALITY");
                    Shader.DisableKeyword("HIGH_QUALITY");
                    break;
            }

            // A level with integer value n in 1..3 selects Unity quality index n-1, provided that
            // index exists in QualitySettings.names. High is excluded, so it keeps whatever Unity
            // quality level was already active.
            if (quality != QualityLevel.High && (int)CurrentQualityLevel >= 1 && (int)CurrentQualityLevel <= 3 && (int)CurrentQualityLevel - 1 < QualitySettings.names.Length)
            {
                QualitySettings.SetQualityLevel((int)CurrentQualityLevel - 1, true);
            }

            QualityLevel t_level = quality;
            // An unknown level leaves the frame rate and player cap unchanged.
            switch(t_level)
            {
                case QualityLevel.Low:
                    {
                        Application.targetFrameRate = 30;
                        MaxActivePlayer = 15;
                    }
                    break;
                case QualityLevel.Medium:
                    {
                        Application.targetFrameRate = 30;
                        MaxActivePlayer = 15;
                    }
                    break;
                case QualityLevel.High:
                    {
                        Application.targetFrameRate = 48;
                        MaxActivePlayer = 30;
                    }
                    break;
            }

            // Every applied level is saved, including one picked from hardware or lowered by
            // measurement.
            Singleton<ConfigSystem>.Instance().SetInt(ConfigSystem.ConfigType.Effect_Quality, (int)CurrentQualityLevel);
        }
    }

    /// <summary>
    /// Steps one level up and stops at High.
    /// </summary>
    public void IncreaseQualityLevel(bool applyExpensiveChanges = true)
    {
        QualityLevel nextQualityLevel = GetQualityLevel();
        if (nextQualityLevel < QualityLevel.High)
        {
            SetQualityLevel(nextQualityLevel + 1);
        }
    }

    public void DecreaseQualityLevel(bool applyExpensiveChanges = true)
    {
        QualityLevel nextQualityLevel = GetQualityLevel();
        if (nextQualityLevel > QualityLevel.Low)
        {
            SetQualityLevel(nextQualityLevel - 1);
        }
    }

    /// <summary>
    /// Average rate is frames counted divided by seconds since m_enterTime. E.g. 300 frames in 25 s
    /// gives 12, below the default 15, so the level drops one step. Only one step is taken per
    /// scene change.
    /// </summary>
    private void ApproxQualityLevel()
    {
        float framerate = m_frameCount / (Time.time - m_enterTime);
        if (framerate < AcceptableFramerate)
        {
            DecreaseQualityLevel();
        }
        Debug.Log("Average Framerate: " + framerate);
        Debug.Log("Frame Count: " + m_frameCount);
    }

    // Handler for switching scene.
    //  - Please do NOT use this function for any other usage, otherwise it will bring you troubles.
    private void OnSceneChange(ELevel eLevel)
    {
        // Levels outside LVL_Login up to but not including LVL_COUNT skip every step below,
        // including the measurement.
        if (eLevel < ELevel.LVL_Login || eLevel >= ELevel.LVL_COUNT) return;

        // Fog
        switch (CurrentQualityLevel)
        {
            case QualityLevel.Low:
            case QualityLevel.Medium:
                RenderSettings.fog = false;
                break;
            case QualityLevel.High:
                RenderSettings.fog = true;
                break;
        }
        // Guild battle scenes always get fog, whatever the level.
        if (eLevel == ELevel.LVL_Guild_Battle)
        {
            RenderSettings.fog = true;
        }
        
        // Water renderer
        Water[] waters = Object.FindObjectsOfType(typeof(Water)) as Water[];
        // Only Water objects present when the message arrives are set: Simple for Low, Reflective
        // for Medium, Refractive for High.
        foreach (Water water in waters)
        {
            switch (CurrentQualityLevel)
            {
                case QualityLevel.Low:
                    water.m_WaterMode = Water.WaterMode.Simple;
                    break;
                case QualityLevel.Medium:
                    water.m_WaterMode = Water.WaterMode.Reflective;
                    break;
                case QualityLevel.High:
                    water.m_WaterMode = Water.WaterMode.Refractive;
                    break;
            }
        }
        
        // The first accepted change returns before resetting, so the next measurement covers all
        // frames counted since start, with m_enterTime still 0.
        if(m_firstScene)
        {
            m_firstScene = false;
            return;
        }else
        {
            if (_needToApproxQualityLevel)
            {
                ApproxQualityLevel();
            }

            // Restarts the measurement window at this scene change.
            m_frameCount = 0;
            m_enterTime = Time.time;
        }
    }

    /// <summary>
    /// Only High has a 48 fps target to shrink: true lowers it to 30 and false restores 48. Other
    /// levels are unaffected.
    /// </summary>
    public void AdjustTargetFrameRate(bool shrink)
    {
        if (CurrentQualityLevel == QualityLevel.High)
        {
            if (shrink) Application.targetFrameRate = 30;
            else Application.targetFrameRate = 48;
        }
    }
}
