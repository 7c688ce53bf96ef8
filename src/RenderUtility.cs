/*
 * Creates unlit materials and fills UITexture components with textures, trying bundled Resources
 * first and then external asset files located through UabManager and loaded by AssetLoader.
 * External loads finish asynchronously in a coroutine run on Game's instance, so a true result
 * from the external path only means the load has started. Each loader creates a material of the
 * requested type when the UITexture has none, and sets m_bLoaded once a texture is assigned. When
 * a defaultName Resources path is given, it is the fallback texture used if the external asset is
 * missing or fails to load.
 */
using System.Collections;
using UnityEngine;

public class RenderUtility
{
    public enum MATERIALTYPE
    {
        MT_UNLIT_TEXTRUE = 0,
        MT_UNLIT_TRANSPARENT,
        MT_UNLIT_TRANSPARENT_COLORED,
    }

    public const string CARD_BIG_DEFAULT = "who";
    public const string CARD_SMALL_DEFAULT = "UITexture/card_list/who";
    public const string ACTIVITY_DESC_DEFAULT = "UI/Activity/DescAllT_Tex";
    public const string ACTIVITY_MINI_DEFAULT= "UI/Activity/MiniAllT_Tex";

    /// <summary>
    /// 创建材质
    /// </summary>
    /// <param name="eType">类型</param>
    /// <returns></returns>
    public static Material CreateMaterial(MATERIALTYPE eType)
    {
        Material kMat;
        if (eType == MATERIALTYPE.MT_UNLIT_TRANSPARENT)
        {
            kMat = new Material(Shader.Find("Unlit/Transparent"));
        }
        else if (eType == MATERIALTYPE.MT_UNLIT_TEXTRUE)
        {
            kMat = new Material(Shader.Find("Unlit/Texture"));
        }
        else if (eType == MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED)
        {
            kMat = new Material(Shader.Find("Unlit/Transparent Colored"));
        }
        else
        {
            // This branch is reached only by an integer cast to the enum that matches none of the
            // three members, and the caller then receives null.
            kMat = null;
        }
        return kMat;
    }
    
    /// <summary>
    /// 用内部资源或者外部资源加载UITexture贴图
    /// UITexture的材质如果为null则自动创建
    /// </summary>
    /// <param name="texture">目标Texture</param>
    /// <param name="texAssetPathName">贴图资源路径</param>
    /// <param name="matType">类型</param>
    /// <param name="defaultName">默认贴图路径</param>
    /// <returns></returns>
    public static bool LoadUITexture(UITexture texture, string texAssetPathName, MATERIALTYPE matType = MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, string defaultName = null)
    {
        if(texture == null)
        {
            return false;
        }

        // The || short-circuits, so the external lookup and the defaultName fallback run only when
        // Resources has no Texture2D at that path.
        return _LoadInternalUITexture(texture, texAssetPathName, matType) || _LoadExternalUITexture(texture, texAssetPathName, matType, defaultName);
    }

    public static bool LoadDefaultTexture(UITexture texture, MATERIALTYPE matType, string defaultName = null)
    {
        if (texture.material == null)
        {
            texture.material = CreateMaterial(matType);
        }

        if (defaultName != null)
        {
            Texture2D defaultTex = Resources.Load(defaultName) as Texture2D;
            if (defaultTex)
            {
                texture.mainTexture = defaultTex;
                texture.m_bLoaded = true;
            }
            else
            {
                Debug.LogError(string.Format("fail to load resource defaultName({0})", defaultName));
            }
        }

        // True is returned even when defaultName is null or its texture could not be loaded; a
        // failed load only logs an error.
        return true;
    }

    /// <summary>
    /// 加载内部资源图片
    /// </summary>
    /// <param name="kTex"></param>
    /// <param name="strTexAsset"></param>
    /// <param name="eType"></param>
    /// <returns></returns>
    private static bool _LoadInternalUITexture(UITexture kTex, string strTexAsset, MATERIALTYPE eType)
    {
        if (kTex.material == null)
        {
            kTex.material = CreateMaterial(eType);
        }

        Texture2D kLoadTex = Resources.Load(strTexAsset) as Texture2D;
        if (kLoadTex != null)
        {
            // This path puts the texture on the material itself, while the default and external
            // paths assign UITexture.mainTexture.
            kTex.material.mainTexture = kLoadTex;
            kTex.m_bLoaded = true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// 加载外部资源图片
    /// </summary>
    /// <param name="texture"></param>
    /// <param name="texAssetPathName"></param>
    /// <param name="matType"></param>
    /// <param name="defaultName"></param>
    /// <returns></returns>
    private static bool _LoadExternalUITexture(UITexture texture, string texAssetPathName, MATERIALTYPE  matType, string defaultName = null)
    {
        string filePathName = Singleton<UabManager>.Instance().GetCachedUabsPath(texAssetPathName);
        if (texture.material == null)
        {
            texture.material = CreateMaterial(matType);
        }

        // A non-null resource may still be loading. Null means no load was started; the default
        // texture is then applied and false is returned.
        AssetResource texAsset = Singleton<AssetLoader>.Instance().TryLoadExternalAsset(filePathName);
        if (texAsset == null)
        {
            if(defaultName != null)
            {
                Texture2D defaultTex = Resources.Load(defaultName) as Texture2D;
                if (defaultTex)
                {
                    texture.mainTexture = defaultTex;
                    texture.m_bLoaded = true;
                }
                else
                {
                    Debug.LogError(string.Format("fail to load resource defaultName({0})", defaultName));
                }
            }
            return false;
        }

        // _LoadExternalTexture handles completion on a later frame, so the caller gets true before
        // any texture has been assigned.
        Game.Instance().StartCoroutine(_LoadExternalTexture(texAsset, texture, defaultName));
        return true;
    }

    private static IEnumerator _LoadExternalTexture(AssetResource texRes, UITexture texture, string defaultName)
    {
        // Yields once per frame until the resource leaves the loading state.
        while (texRes.IsLoading)
        {
            yield return null;
        }

        // On failure the default texture, if one is given, is applied, and the asset's own failure
        // is logged either way.
        if (!texRes.IsLoaded)
        {
            if (defaultName != null)
            {
                Texture2D tex = Resources.Load(defaultName) as Texture2D;
                if (tex)
                {
                    texture.mainTexture = tex;
                    texture.m_bLoaded = true;
                }
                else
                {
                    Debug.LogError(string.Format("fail to load resource defaultName({0})", defaultName));
                }
            }

            Debug.LogError(string.Format("fail to load AssetResource {0}", texRes.PathName));
            yield break;
        }

        texture.mainTexture = texRes.Asset as Texture;
        texture.m_bLoaded = true;
    }
}
