// Replacement for the NGUI toolkit (not NGUI): written from the game's callers in src/.
// UISlider is a bar from 0 to 1: sliderValue keeps the value (in numberOfSteps steps when that is
// above one), fills or stretches the foreground to it, moves the thumb, and tells onValueChange
// and eventReceiver's functionName when it changes.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    public enum Direction
    {
        Horizontal,
        Vertical,
    }

    public delegate void OnValueChange(float val);

    public Transform foreground;
    public Transform thumb;
    public Direction direction = Direction.Horizontal;
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";
    public int numberOfSteps = 0;
    public OnValueChange onValueChange;

    float mValue = 1f;
    Vector2 mSize = Vector2.zero;
    bool mSized = false;

    public float sliderValue
    {
        get { return mValue; }
        set { Set(value, false); }
    }

    /// <summary>
    /// The foreground's size at value one.
    /// </summary>
    public Vector2 fullSize
    {
        get
        {
            TakeSize();
            return mSize;
        }
        set
        {
            mSize = value;
            mSized = true;
            Set(mValue, true);
        }
    }

    void Start()
    {
        if (eventReceiver == null) eventReceiver = gameObject;
        Set(mValue, true);
    }

    void TakeSize()
    {
        if (mSized || foreground == null) return;
        Vector3 s = foreground.localScale;
        mSize = new Vector2(s.x, s.y);
        mSized = true;
    }

    void Set(float input, bool force)
    {
        float val = Mathf.Clamp01(input);
        if (numberOfSteps > 1) val = Mathf.Round(val * (numberOfSteps - 1)) / (numberOfSteps - 1);
        if (!force && val == mValue) return;
        mValue = val;

        if (foreground != null)
        {
            TakeSize();
            UISprite sprite = foreground.GetComponent<UISprite>();
            if (sprite != null && sprite.type == UISprite.Type.Filled)
            {
                sprite.fillAmount = val;
            }
            else
            {
                Vector3 scale = foreground.localScale;
                if (direction == Direction.Horizontal) scale.x = mSize.x * val;
                else scale.y = mSize.y * val;
                foreground.localScale = scale;
            }

            if (thumb != null)
            {
                Vector3 pos = thumb.localPosition;
                Vector3 fpos = foreground.localPosition;
                if (direction == Direction.Horizontal) pos.x = fpos.x + mSize.x * val;
                else pos.y = fpos.y + mSize.y * val;
                thumb.localPosition = pos;
            }
        }

        if (!force)
        {
            if (onValueChange != null) onValueChange(mValue);
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
            {
                eventReceiver.SendMessage(functionName, mValue, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
