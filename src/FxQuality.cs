/*
 * Shows HighQualityRoot only when the quality level read once at Start is High, and hides it at
 * every other level; later quality changes are not picked up, and an unassigned root is skipped.
 */
using UnityEngine;

public class FxQuality : MonoBehaviour {

    public GameObject HighQualityRoot;

    void Start()
    {
        QualityLevel currentQualityLevel = QualityManager.Instance().CurrentQualityLevel;
        switch (currentQualityLevel)
        {
            
            case QualityLevel.High:
                {
                    _SetQualityRootActive(HighQualityRoot, true);
                }
                break;

            default:
                {
                    _SetQualityRootActive(HighQualityRoot, false);
                }
                break;
        }
    }

    void _SetQualityRootActive(GameObject go, bool value)
    {
        if (go != null)
        {
            go.SetActive(value);
        }
    }
}
