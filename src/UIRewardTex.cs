/*
 * Shows a reward image in a popup. SetData loads the named texture from the UI/Activity folder,
 * sizes it to its pixels and refreshes it, and the close button destroys the whole popup.
 */
using System.IO;
using UnityEngine;
public class UIRewardTex : MonoBehaviour
{
    public UITexture m_kTexReward;
    public GameObject m_kBtnClose;
    void Start()
    {
        UIEventListener.Get(m_kBtnClose).onClick = OnClose;
    }
    public void SetData(string strName)
    {
        RenderUtility.LoadUITexture(m_kTexReward, Path.Combine("UI/Activity", strName), RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, "UI/Activity/DescAllT_Tex");
        m_kTexReward.MakePixelPerfect();
        m_kTexReward.MarkAsChanged();
    }
    void OnClose(GameObject go)
    {
        Destroy(gameObject);
    }
}
