// Replacement for the NGUI toolkit (not NGUI): written from the game's callers in src/.
// UIInput is a text field: it holds its text (at most maxChars characters when maxChars is above
// zero), shows it on its label (defaultText while empty and not selected), takes the focus on a
// click (selected) and the typed characters as OnInput messages ('\b' deletes the last one).
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public int maxChars = 0;
    public string defaultText = string.Empty;

    string mText = string.Empty;

    public string text
    {
        get { return mText; }
        set
        {
            if (value == null) value = string.Empty;
            if (maxChars > 0 && value.Length > maxChars) value = value.Substring(0, maxChars);
            mText = value;
            UpdateLabel();
        }
    }

    public bool selected
    {
        get { return UICamera.selectedObject == gameObject; }
        set
        {
            if (value) UICamera.selectedObject = gameObject;
            else if (UICamera.selectedObject == gameObject) UICamera.selectedObject = null;
        }
    }

    /// <summary>
    /// Whether the field has the focus.
    /// </summary>
    public bool GetSelectState()
    {
        return selected;
    }

    void Awake()
    {
        if (label == null) label = GetComponentInChildren<UILabel>();
        if (label != null && string.IsNullOrEmpty(defaultText)) defaultText = label.text;
        UpdateLabel();
    }

    void OnClick()
    {
        if (enabled) selected = true;
    }

    void OnSelect(bool isSelected)
    {
        UpdateLabel();
    }

    void OnInput(string input)
    {
        if (!enabled || !selected || string.IsNullOrEmpty(input)) return;

        string s = mText;
        for (int i = 0; i < input.Length; ++i)
        {
            char c = input[i];
            if (c == '\b')
            {
                if (s.Length > 0) s = s.Substring(0, s.Length - 1);
            }
            else if (maxChars <= 0 || s.Length < maxChars)
            {
                s += c;
            }
        }
        text = s;
    }

    void UpdateLabel()
    {
        if (label == null) return;
        if (mText.Length == 0 && !selected) label.text = defaultText;
        else label.text = mText;
    }
}
