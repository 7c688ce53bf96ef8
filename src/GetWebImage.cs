using System.Collections;
using UnityEngine;

/// <summary>
/// Shows a picture from the web (a friend's head) on the UITexture of its object: setting url
/// starts the download, and finish turns true once the picture is on the texture.
/// </summary>
public class GetWebImage : MonoBehaviour
{
    public UITexture m_kTexture;
    public bool finish = false;

    private string m_strUrl = string.Empty;
    private int m_nRequest = 0;

    public string url
    {
        get { return m_strUrl; }
        set
        {
            if (value == null)
            {
                value = string.Empty;
            }
            if (value == m_strUrl && (finish || m_nRequest > 0))
            {
                return;
            }
            m_strUrl = value;
            finish = false;
            if (m_strUrl != string.Empty && gameObject.activeInHierarchy)
            {
                StartCoroutine(Download(++m_nRequest, m_strUrl));
            }
        }
    }

    void Awake()
    {
        if (m_kTexture == null)
        {
            m_kTexture = GetComponent<UITexture>();
        }
    }

    void OnEnable()
    {
        // A download cut off by hiding the object starts again when it is shown.
        if (!finish && m_strUrl != string.Empty)
        {
            StartCoroutine(Download(++m_nRequest, m_strUrl));
        }
    }

    private IEnumerator Download(int nRequest, string strUrl)
    {
        WWW www = new WWW(strUrl);
        yield return www;

        // A newer url replaced this one while it was loading.
        if (nRequest != m_nRequest)
        {
            yield break;
        }
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogWarning(string.Format("GetWebImage {0}: {1}", strUrl, www.error));
            yield break;
        }

        if (m_kTexture != null)
        {
            m_kTexture.mainTexture = www.texture;
        }
        finish = true;
    }
}
