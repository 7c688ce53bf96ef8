using UnityEngine;

/// <summary>
/// Sits on a label of a prefab and puts the text of m_strKey from the text table on it when the
/// label starts. Callers that write their own text on such a label remove this component first.
/// </summary>
public class LabelLocalizeMgr : MonoBehaviour
{
    public string m_strKey = string.Empty;

    void Start()
    {
        if (string.IsNullOrEmpty(m_strKey))
        {
            return;
        }

        UILabel kLabel = GetComponent<UILabel>();
        if (kLabel != null)
        {
            kLabel.text = ConstString.Lan(m_strKey);
        }
    }
}
