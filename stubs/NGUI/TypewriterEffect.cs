// Replacement for the NGUI toolkit (not NGUI): written from the game's callers in src/.
// TypewriterEffect types out the text of its object's label: it takes the label's text, shows it
// charsPerSecond characters a second (a colour code counts as part of the next character), and
// removes itself once all is shown, which the callers take as the end of the typing.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 40;

    UILabel mLabel;
    string mText;
    int mOffset = 0;
    float mTime = 0f;

    void Update()
    {
        if (mLabel == null)
        {
            mLabel = GetComponent<UILabel>();
            if (mLabel == null)
            {
                Destroy(this);
                return;
            }
            mText = mLabel.text;
            mOffset = 0;
            mTime = 0f;
            mLabel.text = string.Empty;
        }

        if (mOffset < mText.Length)
        {
            float step = 1f / Mathf.Max(1, charsPerSecond);
            mTime += Time.deltaTime;
            while (mTime >= step && mOffset < mText.Length)
            {
                mTime -= step;
                int n;
                while ((n = UIFont.ParseSymbol(mText, mOffset)) > 0) mOffset += n;
                if (mOffset < mText.Length) ++mOffset;
            }
            mLabel.text = mText.Substring(0, mOffset);
        }
        else
        {
            mLabel.text = mText;
            Destroy(this);
        }
    }
}
