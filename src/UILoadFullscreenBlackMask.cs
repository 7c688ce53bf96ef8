/*
 * Loads a fullscreen black frame prefab and ties its visibility to this component's enabled state,
 * destroying it along with this object.
 */
using UnityEngine;

public class UILoadFullscreenBlackMask : MonoBehaviour 
{
    private GameObject _fullscreenBlackFrame;

	// Use this for initialization
	void Start () 
    {
        _fullscreenBlackFrame = ResourceMgr.LoadUIResources("UI/UI_FULLSCREEN_BLACK_FRAME_Prefab");
	}
	
    void OnEnable()
    {
        // On the first enable this runs before Start, so the frame is still null and the check
        // skips it.
        if(_fullscreenBlackFrame != null)
            _fullscreenBlackFrame.SetActive(true);
    }

    void OnDisable()
    {
        if (_fullscreenBlackFrame != null)
            _fullscreenBlackFrame.SetActive(false);
    }

    void OnDestroy()
    {
        if (_fullscreenBlackFrame != null)
            Destroy(_fullscreenBlackFrame);
    }
}
