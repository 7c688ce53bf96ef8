/*
 * At Start, enables scene object groups cumulatively by quality level: the low group is always
 * active, the mid group joins at Medium and the high group at High. Any level other than Medium or
 * High is treated as low.
 */
using UnityEngine;

public class SceneQuality : MonoBehaviour {

    public GameObject _lowQualityRoot;
    public GameObject _midQualityRoot;
    public GameObject _highQualityRoot;
	void Start () {
        QualityLevel currentQualityLevel = QualityManager.Instance().CurrentQualityLevel;
        switch (currentQualityLevel)
        {
            case QualityLevel.Medium:
                {
                    _SetQualityRootActive(_lowQualityRoot, true);
                    _SetQualityRootActive(_midQualityRoot, true);
                    _SetQualityRootActive(_highQualityRoot, false);
                }
                break;

            case QualityLevel.High:
                {
                    _SetQualityRootActive(_lowQualityRoot, true);
                    _SetQualityRootActive(_midQualityRoot, true);
                    _SetQualityRootActive(_highQualityRoot, true);
                }
                break;

            default://低质量
                {
                    _SetQualityRootActive(_lowQualityRoot, true);
                    _SetQualityRootActive(_midQualityRoot, false);
                    _SetQualityRootActive(_highQualityRoot, false);
                }
                break;
        }
	}

    /// <summary>
    /// Unassigned roots are skipped, so a scene can leave any group empty.
    /// </summary>
    void _SetQualityRootActive(GameObject go, bool value)
    {
        if (go != null)
        {
            go.SetActive(value);
        }
    }
}
