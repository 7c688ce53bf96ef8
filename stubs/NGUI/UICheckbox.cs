// Replacement for the NGUI toolkit (not NGUI): written from the game's callers in src/.
// UICheckbox is a check box (or, with radioButtonRoot, one of a group of radio buttons): a click
// turns it over; isChecked keeps the state, shows or hides checkSprite, and tells onStateChange
// and eventReceiver's functionName. Checking a radio button unchecks the others of its group.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
    public delegate void OnStateChange(bool state);

    public UISprite checkSprite;
    public bool startsChecked = true;
    public Transform radioButtonRoot;
    public bool optionCanBeNone = false;
    public GameObject eventReceiver;
    public string functionName = "OnActivate";
    public OnStateChange onStateChange;

    bool mChecked = true;
    bool mStarted = false;

    public bool isChecked
    {
        get { return mChecked; }
        set
        {
            // A radio button is not unchecked by itself, only by checking another of its group.
            if (radioButtonRoot == null || value || optionCanBeNone || !mStarted) Set(value);
        }
    }

    void Start()
    {
        if (eventReceiver == null) eventReceiver = gameObject;
        mChecked = !startsChecked;
        mStarted = true;
        Set(startsChecked);
    }

    void OnClick()
    {
        if (enabled) isChecked = !isChecked;
    }

    void Set(bool state)
    {
        if (!mStarted)
        {
            mChecked = state;
            startsChecked = state;
            if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
            return;
        }
        if (mChecked == state) return;

        if (radioButtonRoot != null && state)
        {
            UICheckbox[] group = radioButtonRoot.GetComponentsInChildren<UICheckbox>();
            for (int i = 0; i < group.Length; ++i)
            {
                UICheckbox cb = group[i];
                if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);
            }
        }

        mChecked = state;
        if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;

        if (onStateChange != null) onStateChange(mChecked);
        if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
        {
            eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
        }
    }
}
