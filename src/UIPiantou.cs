/*
 * Shows a splash texture sized to the screen, then waits for Game._bOBBCheck and SDK
 * initialisation before it loads the login UI and removes itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIPiantou : MonoBehaviour
{
    public GameObject m_kSplashRoot;
    public UITexture m_kSplashTexture;

    IEnumerator Start()
    {
        // Width is the screen width in units where the screen height is 640, and height keeps a
        // 1280:720 ratio; a 1920x1080 screen gives 1920*640/1080 ≈ 1137.8 by 640.
        float fScreenWidth = Screen.width * 640f / Screen.height;
        float fScreenHeight = fScreenWidth * 720 / 1280;

        m_kSplashTexture.mainTexture = Resources.Load("Splash2_1280x720") as Texture2D;
        m_kSplashTexture.transform.localScale = new Vector3(fScreenWidth, fScreenHeight, 1);

        if (m_kSplashTexture.mainTexture != null)
        {
            // The two-second hold happens only when the texture loaded; the later waits run either
            // way.
            yield return new WaitForSeconds(2);
        }
        // Each wait yields one frame per check, so the login UI never loads before both conditions
        // hold.
        while (!Game._bOBBCheck)
        {
            yield return null;
        }
        // 等待SDK初始化
        while (!Singleton<SdkInterface>.Instance().Data.IsSdkInited)
        {
            yield return null;
        }

        m_kSplashRoot.SetActive(false);
        _LoadLoginScene();
    }

    /// <summary>
    /// Loads the login UI prefab, then deactivates and destroys this splash object, so it runs
    /// once.
    /// </summary>
    void _LoadLoginScene()
    {
        ResourceMgr.LoadUIResources("UI/UI_LOGIN_Prefab");
        gameObject.SetActive(false);
        GameObject.Destroy(gameObject);
    }
}
