using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Class for managing the weather fx of the CG
/// </summary>
public class WeatherManager
{
    public enum WeatherType
    {
        /// <summary>
        /// None has no entry in the effect table; playing or stopping it leaves all effects
        /// untouched.
        /// </summary>
        None = 0, // Not weather fx given to special weather fx
        Rain,
        Wind,
        Fog,
        Snow
    }

    // The weather config just contain ui fx and main camera fx
    // 0: Main camera fx; 1: Ui fx;
    Dictionary<WeatherType, GameObject[]> _weathers;
    /// <summary>
    /// Starts as None, so the first Play has nothing to switch off.
    /// </summary>
    WeatherType _currentWeahter;

    // Initialization
    public WeatherManager()
    {
        GameObject uiCamera = GameObject.Find("UI_CAMERA_Prefab");
        if (uiCamera == null)
        {
            // Logged only; construction continues with a null camera.
            Debug.LogError("ui Camera is null");
        }

        _weathers = new Dictionary<WeatherType, GameObject[]>();

        _AddWeatherFx(uiCamera, WeatherType.Rain, "Battlefield/UiFxRainMain_Prefab", "Battlefield/UiFxRainUi_Prefab");
        _AddWeatherFx(uiCamera, WeatherType.Wind, "Battlefield/UiFxSanfWindMain_Prefab", "Battlefield/UiFxSanfWindUi_Prefab");
        // Fog has only a UI effect, so its main-camera slot stays null.
        _AddWeatherFx(uiCamera, WeatherType.Fog, null,                                   "Battlefield/UiFxPoisonFogUi_Prefab");
        _AddWeatherFx(uiCamera, WeatherType.Snow, "Battlefield/UiFxSnowMain_Prefab", "Battlefield/UiFxSnowUi_Prefab");
    }

    // Play a specific weather type. The current weather type will be stoped.
    // @param weatherType
    // @param audioPath The background music for this weather type. If this 
    //                  is null then no music will be played
    public void Play(WeatherType weatherType, string audioPath)
    {
        // Replaying the current weather returns early and does not update the audio path.
        if (_currentWeahter == weatherType)
        {
            return;
        }

        // The old weather must be switched off before the field changes, or its effects stay
        // active.
        _SetCurrentWeatherActive(false);
        _currentWeahter = weatherType;
        _SetCurrentWeatherActive(true, audioPath);
    }

    // Release
    public void Release()
    {
        _SetCurrentWeatherActive(false);

        foreach (var item in _weathers)
        {
            foreach (var go in item.Value)
            {
                if (go != null)
                {
                    // Detached before destroy so the object no longer sits under its camera.
                    go.transform.parent = null;
                    GameObject.Destroy(go);
                }
            }
        }

        // After Release, Play or stop calls on this instance will fail on the null table.
        _weathers = null;
    }

    // ------------------------------------------------------------------------------
    private void _AddWeatherFx(GameObject uiCamera, WeatherType wea, string main, string ui)
    {
        GameObject goMain = null;
        if (main != null)
        {
            goMain = ResourceMgr.LoadResources(main);
            if (goMain != null)
            {
                goMain.SetActive(false);
                // Main-camera effects follow the main camera; the UI effect follows the UI camera.
                goMain.transform.parent = Camera.main.transform;
            }
        }

        GameObject goUI = null;
        if (ui != null)
        {
            goUI = ResourceMgr.LoadResources(ui);
            if (goUI != null)
            {
                goUI.SetActive(false);
                if (uiCamera != null)
                {
                    goUI.transform.parent = uiCamera.transform;
                }
            }
        }

        // Slot 0 holds the main-camera effect and slot 1 the UI effect; either may be null when
        // the load fails or the path is null.
        GameObject[] goArray = new GameObject[2];
        goArray[0] = goMain;
        goArray[1] = goUI;
        // Adding the same weather twice throws, so each type is registered only once.
        _weathers.Add(wea, goArray);

        // just for pre-check, make sure there is only one component with CP_WeatherAudio
        int audioComponentCount = 0;
        foreach (var go in goArray)
        { 
            if (go != null && go.GetComponent<CP_WeatherAudio>() != null)
            {
                ++audioComponentCount;
            }
        }

        // Exactly one of the two effects must carry CP_WeatherAudio; zero or two only log an
        // error.
        if (audioComponentCount != 1)
        {
            Debug.LogError(string.Format(
                "There should be only one audio component in a weather {0}, but {1}", 
                wea, audioComponentCount));
        }
    }

    private void _SetCurrentWeatherActive(bool active, string audioPath = null)
    {
        if (_currentWeahter == WeatherType.None)
        {
            return;
        }

        GameObject[] gos = null;
        if (_weathers.TryGetValue(_currentWeahter, out gos))
        {
            foreach (var go in gos)
            {
                if (go != null)
                {
                    if (active)
                    {
                        // Configure the audio component
                        var weaAudio = go.GetComponent<CP_WeatherAudio>();
                        if (weaAudio != null)
                        {
                            // A null path here means no music is played for this weather.
                            weaAudio.AudioPath = audioPath;
                        }
                        else
                        {
                            Debug.Log(string.Format("There is no CP_WeatherAudio in {0}", go.name));
                        }
                    }

                    // Inactive effects are kept loaded, so switching weather does not reload
                    // prefabs.
                    go.SetActive(active);
                }
            }
        }
        else
        {
            Debug.LogError(string.Format(
                "{0} is not contained in weather dictionary", _currentWeahter));
        }
    }  
}
