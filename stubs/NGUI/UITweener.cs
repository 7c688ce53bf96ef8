// Replacement for the NGUI toolkit (not NGUI): written from the game's callers in src/.
// UITweener is the base of the tweens: after delay it runs a factor from 0 to 1 over duration
// seconds (or back from 1 to 0 when played in reverse), eased by method, once, looping or
// ping-ponging by style, and hands each value to the tween, which moves its own property from
// `from` to `to`. A tween that runs once disables itself at the end and calls onFinished and
// eventReceiver's callWhenFinished.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public delegate void OnFinished(UITweener tween);

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float delay = 0f;
    public float duration = 1f;
    public int tweenGroup = 0;
    public GameObject eventReceiver;
    public string callWhenFinished;
    public OnFinished onFinished;

    bool mStarted = false;
    float mWait = 0f;
    float mFactor = 0f;
    float mDuration = 0f;
    float mAmountPerDelta = 1f;

    /// <summary>
    /// Factor change per second: one over duration, negative while playing in reverse.
    /// </summary>
    public float amountPerDelta
    {
        get
        {
            if (mDuration != duration)
            {
                mDuration = duration;
                float sign = mAmountPerDelta < 0f ? -1f : 1f;
                mAmountPerDelta = (duration > 0f ? 1f / duration : 1000f) * sign;
            }
            return mAmountPerDelta;
        }
    }

    public float factor
    {
        get { return mFactor; }
    }

    /// <summary>
    /// 1 playing forward, -1 in reverse.
    /// </summary>
    public int direction
    {
        get { return mAmountPerDelta < 0f ? -1 : 1; }
    }

    void Start()
    {
        Update();
    }

    void Update()
    {
        float delta = Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mWait = delay;
        }
        if (mWait > 0f)
        {
            mWait -= delta;
            if (mWait > 0f) return;
            delta = -mWait;
            mWait = 0f;
        }

        mFactor += amountPerDelta * delta;

        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
            else if (mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
                mAmountPerDelta = -mAmountPerDelta;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= Mathf.Floor(mFactor);
                mAmountPerDelta = -mAmountPerDelta;
            }
        }

        if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            if (onFinished != null) onFinished(this);
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            {
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    /// <summary>
    /// Puts the tween at factor (0 = from, 1 = to), eased by method.
    /// </summary>
    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        if (method == Method.EaseIn)
        {
            val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
        }
        else if (method == Method.EaseOut)
        {
            val = Mathf.Sin(0.5f * Mathf.PI * val);
        }
        else if (method == Method.EaseInOut)
        {
            const float pi2 = Mathf.PI * 2f;
            val = val - Mathf.Sin(val * pi2) / pi2;
        }
        OnUpdate(val, isFinished);
    }

    /// <summary>
    /// Plays forward (toward `to`) or in reverse (toward `from`) from where the tween is.
    /// </summary>
    public void Play(bool forward)
    {
        float amount = Mathf.Abs(amountPerDelta);
        mAmountPerDelta = forward ? amount : -amount;
        enabled = true;
    }

    /// <summary>
    /// Back to the start of the current direction (`from` playing forward), waiting for delay
    /// again.
    /// </summary>
    public void Reset()
    {
        mStarted = false;
        mFactor = mAmountPerDelta < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    /// <summary>
    /// Plays in the other direction.
    /// </summary>
    public void Toggle()
    {
        if (mFactor > 0f) mAmountPerDelta = -amountPerDelta;
        else mAmountPerDelta = Mathf.Abs(amountPerDelta);
        enabled = true;
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>
    /// The T tween of go (added when missing), started afresh forward over duration seconds.
    /// </summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        UITweener tw = comp;
        tw.mStarted = false;
        tw.duration = duration;
        tw.mFactor = 0f;
        tw.mAmountPerDelta = Mathf.Abs(tw.amountPerDelta);
        tw.style = Style.Once;
        tw.enabled = true;
        return comp;
    }

    /// <summary>
    /// For tweens begun with no duration: jump to the end at once.
    /// </summary>
    protected void FinishAtOnce()
    {
        Sample(1f, true);
        enabled = false;
    }
}
