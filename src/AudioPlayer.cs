/*
 * Plays sounds on a fixed set of AudioSources, one per AUDIO_TYPE value, through a lazily created
 * singleton whose sources live on one persistent GameObject. Clips are cached by name; Play first
 * tries a synchronous Resources load and, failing that, starts an external asset load whose
 * coroutine, run on Game's instance, assigns the clip once it arrives. Because external loads
 * finish frames later, flags carry intent across that gap: _willPlay says a source should start
 * when its clip arrives, and _willRelease says a clip should be released as soon as loading ends.
 * Release removes a clip from the cache, detaches it from every source and unloads it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class AudioPlayer
{
    /// <summary>
    /// Cache entry for one clip name: either a Resources AudioClip, set at construction, or an
    /// external AssetResource whose _clip stays null until the load coroutine fills it.
    /// </summary>
    class AudioClipInfo
    {
        public AudioClip _clip; 

        public AssetResource _asset; 

        /// <summary>
        /// Set when a release is requested while the asset is still loading; the coroutine then
        /// calls Release instead of assigning the clip, and LoadExternal clears it to cancel the
        /// release.
        /// </summary>
        public bool _willRelease = false;

        public AudioClipInfo(AssetResource asset)
        {
            _asset = asset;
        }

        public AudioClipInfo(AudioClip clip)
        {
            _clip = clip;
        }
    }

    /// <summary>
    /// Per-source state. _clipInfo is only set on the external path, so a source playing a
    /// Resources clip has _clipInfo null and only _source.clip set; ReleaseSourceInfo tells the two
    /// cases apart this way.
    /// </summary>
    class AudioSourceInfo
    {
        public AudioSource _source;

        public AudioClipInfo _clipInfo;

        /// <summary>
        /// Whether the source should start once its pending external clip arrives; _playExternal
        /// and Resume set it, Stop clears it.
        /// </summary>
        public bool _willPlay = false;

        public AudioSourceInfo(AudioSource source)
        {
            _source = source;
        }
    }

    static AudioPlayer ms_kAudioPlayer = null;

    /// <summary>
    /// Keyed by the caller's clip name; LoadClipAndPlay uses Dictionary.Add, so callers check
    /// TryGetValue first to avoid a duplicate-key exception.
    /// </summary>
    Dictionary<string, AudioClipInfo> m_kAudioClipInfoMap = new Dictionary<string, AudioClipInfo>();

    /// <summary>
    /// Filled for AUDIO_TYPE values 0 through 27 in the constructor; the indexer throws for any
    /// other value, so the null checks below only catch null entries.
    /// </summary>
    Dictionary<AUDIO_TYPE, AudioSourceInfo> m_kAudioSourceInfoMap = new Dictionary<AUDIO_TYPE, AudioSourceInfo>();

    private AudioPlayer()
    {
        GameObject kAudioPlayerObject = new GameObject("AudioPlayer");
        MonoBehaviour.DontDestroyOnLoad(kAudioPlayerObject);

        // One AudioSource per audio type on the same GameObject, so different types can sound
        // together while a new Play on one type replaces that type's clip.
        for (int e = 0; e < 28; ++e)
        {
            m_kAudioSourceInfoMap[(AUDIO_TYPE)e] = new AudioSourceInfo(kAudioPlayerObject.AddComponent<AudioSource>());
        }
    }

    public static AudioPlayer Instance()
    {
        if (ms_kAudioPlayer == null)
        {
            ms_kAudioPlayer = new AudioPlayer();
        }

        return ms_kAudioPlayer;
    }

    /// <summary>
    /// Same as Play but discards the returned AudioSource.
    /// </summary>
    public void PlayExternal(AUDIO_TYPE eAudioType, string clipName, bool bLoop = false, float fVolume = 1.0f, string defaultAudio = null)
    {
        Play(eAudioType, clipName, bLoop, fVolume, defaultAudio);
    }

    /// <summary>
    /// Reached from Play when no Resources clip is available; loop, volume and _willPlay are set
    /// first so a clip that arrives later from the coroutine plays with them.
    /// </summary>
    public void _playExternal(AUDIO_TYPE eAudioType, string clipName, bool bLoop, float fVolume = 1.0f, string defaultAudio = null)
    {
        AudioSourceInfo sourceInfo = m_kAudioSourceInfoMap[eAudioType];
        if (sourceInfo == null)
        {
            return;
        }

        //set commen property
        SetAudioSourceCommonProperty(sourceInfo._source, bLoop, fVolume);

        sourceInfo._willPlay = true;
        AudioClipInfo clipInfo = null;

        //加载资源，如果资源已经在处理中(_clipInfo)，则等待加载完成后的消息。
        if (sourceInfo._clipInfo != null && sourceInfo._clipInfo._asset != null && sourceInfo._clipInfo._asset.PathName == clipName)
        {
            if (sourceInfo._source.clip != null)
            {
                sourceInfo._source.Play();
            }
            return;
        }

        //卸载原来的资源
        ReleaseSourceInfo(sourceInfo);

        // Not cached: start a new load. False means the asset could not be opened; the default is
        // then played through Play without passing a further default, so the fallback happens at
        // most once.
        if (!m_kAudioClipInfoMap.TryGetValue(clipName, out clipInfo))
        {

            if (!LoadClipAndPlay(clipName, sourceInfo) && defaultAudio != null)
            {
                Play(eAudioType, defaultAudio, bLoop, fVolume);
            }
        }
        else
        {           
            // A null _clip means the external load has not produced a clip, so another coroutine
            // waits on the same asset and plays the clip if it arrives.
            sourceInfo._clipInfo = clipInfo;
            sourceInfo._source.clip = clipInfo._clip;
            if (clipInfo._clip == null)
            {
                Game.Instance().StartCoroutine(_LoadExternalAudioAndPlay(clipInfo, sourceInfo));
            }
            else
            {
                sourceInfo._source.Play();
            }
        }
    }

    /// <summary>
    /// Returns false when the name is neither cached nor under Resources, or when the cached entry
    /// is an external asset without a clip yet, which makes Play fall back to _playExternal.
    /// </summary>
    public bool _playInternal(AUDIO_TYPE eAudioType, string clipName, bool bLoop, float fVolume = 1.0f)
    {
        AudioClipInfo clipInfo = null;
        if (!m_kAudioClipInfoMap.TryGetValue(clipName, out clipInfo))
        {
            AudioClip clip = Resources.Load(clipName) as AudioClip;
            
            if (clip == null)
            {
                return false;
            }

            clipInfo = new AudioClipInfo(clip);
            m_kAudioClipInfoMap.Add(clipName, clipInfo);
        }
        
        if (null == clipInfo)
        {
            Debug.LogError(string.Format("clipInfo of {0} is null in map", clipName));
            return false;
        }

        if (null == clipInfo._clip)
        {
            Debug.LogError("load resouce: [" + clipName + "] failed");
            return false;
        }

        AudioSourceInfo sourceInfo = m_kAudioSourceInfoMap[eAudioType];
        if (sourceInfo == null)
        {
            return false;
        }

        // Frees whatever clip this source held before binding the new one.
        ReleaseSourceInfo(sourceInfo);

        sourceInfo._source.clip = clipInfo._clip;

        //set commen property
        SetAudioSourceCommonProperty(sourceInfo._source, bLoop, fVolume);

        sourceInfo._source.Play();
        return true;
    }

    /// <summary>
    /// Example: Play(t, "x") with x under Resources plays at once; otherwise an external load
    /// starts and the returned source stays silent until the coroutine assigns the clip.
    /// </summary>
    public AudioSource Play(AUDIO_TYPE eAudioType, string clipName, bool bLoop = false, float fVolume = 1.0f, string defaultAudio = null)
    {
        if (!_playInternal(eAudioType, clipName, bLoop, fVolume))
        {
            _playExternal(eAudioType, clipName, bLoop, fVolume, defaultAudio);
        }

        AudioSourceInfo sourceInfo = m_kAudioSourceInfoMap[eAudioType];

        if (sourceInfo == null)
        {
            return null;
        }

        return sourceInfo._source;
    }

    /// <summary>
    /// Reflects only the AudioSource, so a clip still loading with _willPlay set counts as not
    /// playing.
    /// </summary>
    public bool IsPlaying(AUDIO_TYPE eAudioType)
    {
        AudioSourceInfo findInfo = m_kAudioSourceInfoMap[eAudioType];
        if (findInfo._source.isPlaying)
        {
            return true;
        }

        return false;
    }

    public void Stop(AUDIO_TYPE eAudioType)
    {
        AudioSourceInfo findInfo = m_kAudioSourceInfoMap[eAudioType];
        if (findInfo == null)
        {
            return;
        }

        // A source that is not playing may be waiting on a load; clearing _willPlay stops the
        // coroutine from starting it when the clip arrives.
        if (findInfo._source.isPlaying)
        {
            findInfo._source.Stop();
        }
        else if (findInfo._clipInfo != null)
        {
            //just in case the clip is loading
            findInfo._willPlay = false;
        }
    }

    public void Resume(AUDIO_TYPE eAudioType)
    {
        AudioSourceInfo findInfo = m_kAudioSourceInfoMap[eAudioType];
        if (findInfo == null)
        {
            return;
        }

        // No clip yet: if a load is pending, ask the coroutine to play on arrival rather than
        // calling Play on an empty source.
        if (findInfo._source.clip == null)
        {
            if (null != findInfo._clipInfo)
            {
                findInfo._willPlay = true;
            }
        }
        else
        {
            findInfo._source.Play();
        }
    }

    /// <summary>
    /// Preloads a Resources clip so a later _playInternal finds it cached; does nothing if the name
    /// is already cached or not found.
    /// </summary>
    public void Load(string clipName)
    {
        AudioClipInfo clipInfo = null;
        if (m_kAudioClipInfoMap.TryGetValue(clipName, out clipInfo))
        {
            return;
        }
        AudioClip clip = Resources.Load(clipName) as AudioClip;
        if (null == clip)
        {
            return;
        }
        m_kAudioClipInfoMap.Add(clipName, new AudioClipInfo(clip));
    }

    /// <summary>
    /// Starts an external load with no source attached, so the coroutine only stores the clip.
    /// </summary>
    public void LoadExternal(string clipName)
    {
        AudioClipInfo clipInfo = null;
        if (m_kAudioClipInfoMap.TryGetValue(clipName, out clipInfo))
        {
            clipInfo._willRelease = false;
            return;
        }
        LoadClipAndPlay(clipName);
    }

    public void Release(string clipName)
    {
        AudioClipInfo clipInfo  = null;
        if (!m_kAudioClipInfoMap.TryGetValue(clipName, out clipInfo))
        {
            return;
        }

        if (clipInfo == null)
        {
            return;
        }
        // Releasing while loading is deferred; the coroutine calls Release once the asset is done.
        if (clipInfo._asset != null && clipInfo._asset.IsLoading)
        {
            clipInfo._willRelease = true;
            return;
        }

        // Detach the clip from every source before unloading, stopping any that are playing it.
        foreach (var kvp in m_kAudioSourceInfoMap)
        {
            if (kvp.Value._clipInfo != null && kvp.Value._clipInfo._asset != null && kvp.Value._clipInfo._asset.PathName == clipName)
            {
                kvp.Value._clipInfo = null;
            }
            if (kvp.Value._source.clip == clipInfo._clip)
            {
                if( kvp.Value._source.isPlaying )
                {
                    kvp.Value._source.Stop();
                }

                kvp.Value._source.clip = null;
            }
        }
        m_kAudioClipInfoMap.Remove(clipName);
        // AT_AUDIO_COUNT marks "none found" for the search below, which stops at the first source
        // whose clip still equals the released one.
        AUDIO_TYPE eFindAudioType = AUDIO_TYPE.AT_AUDIO_COUNT;
        foreach (var kvp in m_kAudioSourceInfoMap)
        {
            AudioSourceInfo sourceInfo = kvp.Value;
            if ( sourceInfo._source.clip== clipInfo._clip)
            {
                eFindAudioType = (AUDIO_TYPE)kvp.Key;
                break;
            }
        }

        // External entries unload through their AssetResource, Resources clips through
        // Resources.UnloadAsset.
        if (clipInfo._asset != null )
        {
            clipInfo._asset.Unload();
        }
        else
        {
            AudioClip mainClip = clipInfo._clip;
            Resources.UnloadAsset(mainClip);
        }

        if (eFindAudioType != AUDIO_TYPE.AT_AUDIO_COUNT)
        {
            AudioSourceInfo sourceInfo = m_kAudioSourceInfoMap[eFindAudioType];
            sourceInfo._source.clip = null;
        }
    }

    /// <summary>
    /// An external entry is released by its asset PathName, or marked _willRelease if still
    /// loading; a Resources clip (no _clipInfo) is stopped and released by the clip's name.
    /// </summary>
    private void ReleaseSourceInfo(AudioSourceInfo sourceInfo)
    {
        if (sourceInfo == null)
        {
            return;
        }

        if (sourceInfo._clipInfo != null)
        {
            if (sourceInfo._clipInfo._asset != null)
            {
                if (sourceInfo._clipInfo._asset.IsLoading)
                {
                    sourceInfo._clipInfo._willRelease = true;
                }
                else
                {
                    Release(sourceInfo._clipInfo._asset.PathName);
                }
            }
        }
        else if (sourceInfo._source.clip != null)
        {
            sourceInfo._source.Stop();
            Release(sourceInfo._source.clip.name);
        }
    }
    /// <summary>
    /// Applied on each play, so loop and volume from the latest call replace earlier values; the
    /// distances set the 3D rolloff range.
    /// </summary>
    private void SetAudioSourceCommonProperty(AudioSource source, bool loop, float volume = 1.0f)
    {
        if (source == null)
        {
            return;
        }

        source.loop = loop;

        source.minDistance = 1000.0f;
        source.maxDistance = 20000.0f;

        source.volume = volume;
    }

    /// <summary>
    /// Changes volume only, leaving loop and distances as the last play set them.
    /// </summary>
    public void SetAudioVolume(AUDIO_TYPE eAudioType, float fVolume)
    {
        AudioSourceInfo sourceInfo = m_kAudioSourceInfoMap[eAudioType];
        if (sourceInfo == null)
        {
            return;
        }
        sourceInfo._source.volume = fVolume;
    }

    /// <summary>
    /// True means the load has started, not finished. The asset path comes from UabManager's cached
    /// path for the name, while the cache entry is stored under the caller's name.
    /// </summary>
    private bool LoadClipAndPlay(string clipName, AudioSourceInfo sourceInfo = null)
    {
        string assetPath = Singleton<UabManager>.Instance().GetCachedUabsPath(clipName);
        AssetResource asset = Singleton<AssetLoader>.Instance().TryLoadExternalAsset(assetPath);
        if (asset == null)
        {
            return false;
        }
        AudioClipInfo clipInfo = new AudioClipInfo(asset);
        if (clipInfo == null)
        {
            return false;
        }
        m_kAudioClipInfoMap.Add(clipName, clipInfo);
        if (null != sourceInfo)
        {
            sourceInfo._clipInfo = clipInfo;
            // Clearing the clip keeps the source's old clip from playing while the new one loads.
            sourceInfo._source.clip = null;
        }

        // Started on Game's instance because AudioPlayer is not a MonoBehaviour and has no
        // StartCoroutine of its own.
        Game.Instance().StartCoroutine(_LoadExternalAudioAndPlay(clipInfo, sourceInfo));

        return true;
    }

    /// <summary>
    /// Waits one frame at a time until the asset stops loading, then stores the clip in the cache
    /// entry and either releases it or assigns it to the source, playing only if _willPlay is set.
    /// </summary>
    private IEnumerator _LoadExternalAudioAndPlay(AudioClipInfo clipInfo, AudioSourceInfo sourceInfo)
    {

        if (null == clipInfo)
        {
            Debug.LogError(string.Format("_LoadExternalAudioAndPlay to get audioClip Eroor ", 0));
            yield break;
        }

        while (clipInfo._asset.IsLoading)
        {
            yield return null;
        }

        if (!clipInfo._asset.IsLoaded)
        {
            Debug.LogWarning("loading is done, but asset.IsLoaded is also false");
            yield break;
        }

        clipInfo._clip = clipInfo._asset.Asset as AudioClip;
        if (clipInfo._clip == null)
        {
            Debug.LogError(string.Format("fail to get audioClip {0}", clipInfo._asset.PathName));
            yield break;
        }

        // A release requested during loading wins over playing.
        if (clipInfo._willRelease)
        {
            Release(clipInfo._clip.name);
        }
        else if (null != sourceInfo)
        {
            sourceInfo._source.clip = clipInfo._clip;
            if (sourceInfo._willPlay)
            {
                sourceInfo._source.Play();
            }
        }
    }
}
