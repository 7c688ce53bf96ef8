/*
 * Wraps Unity's Resources.Load for assets and prefabs, and adds helpers that act on every legacy
 * Animation or ParticleEmitter component in a GameObject hierarchy. Prefab loading goes through
 * the private load method, which loads and instantiates. LoadResources then adds an editor check
 * on the clone, and LoadUIResources adds UI setup. Each animation and particle helper gathers the
 * matching components from the object and its children and applies the same change to all of them.
 */
using UnityEngine;

public class ResourceMgr
{
    /// <summary>
    /// With instantiate true the caller gets a new scene clone; otherwise it gets the shared loaded
    /// asset itself. The as-cast means an asset of another type yields null rather than an
    /// exception.
    /// </summary>
    public static T LoadResource<T>(string strRes, bool instantiate = true) where T : Object
    {
        T kInstance;

        Object kObj = Resources.Load(strRes);
        if (null == kObj)
        {
            Debug.LogError("load resource failed: " + strRes);
            return null as T;
        }

        if (instantiate)
        {
            kInstance = Object.Instantiate(kObj) as T;

        }
        else
        {
            kInstance = kObj as T;
        }

        return kInstance;
    }

    /// <summary>
    /// A path that does not resolve is logged and gives null, and a loaded asset that is not a
    /// GameObject also gives null through the cast.
    /// </summary>
    private static GameObject load(string strResource)
    {
        GameObject kGo = null;

        Object kObj = Resources.Load(strResource);
        if (null == kObj)
        {
            Debug.LogError("load resource failed: " + strResource);
            return null;
        }

        kGo = Object.Instantiate(kObj) as GameObject;
        return kGo;
    }

    public static GameObject LoadResources(string strResource)
    {
        GameObject kGo = load(strResource);

        // Only in the editor, a prefab with a UIPanel anywhere below its root is rejected with
        // null, so UI prefabs are steered to LoadUIResources and its setup.
        if (Application.isEditor && null != kGo)
        {
            UIPanel kUIPanel = kGo.GetComponentInChildren<UIPanel>();
            if (null != kUIPanel)
            {
                Debug.LogError("please use 'LoadUIResources()' to load ui prefab");
                return null;
            }
        }
        return kGo;
    }

    static void setUIScale(GameObject kRootObj, string strResource)
    {
        // Only a UIRoot on the root object itself is adjusted, because children are not searched.
        UIRoot kUIRoot = kRootObj.GetComponent<UIRoot>();
        if (null != kUIRoot)
        {
            kUIRoot.maximumHeight = 4000;
        }
    }

    public static GameObject LoadUIResources(string strResource)
    {
        GameObject kGo = load(strResource);
        if (null == kGo)
        {
            return null;
        }

        setUIScale(kGo, strResource);


        UICamera kUICamera = kGo.GetComponentInChildren<UICamera>();
        if (null != kUICamera)
        {
            // The mask is a layer bit mask, so 1 << 8 (256) limits the UI camera's event receivers
            // to layer 8 alone.
            kUICamera.eventReceiverMask = 1 << 8;
        }

        return kGo;
    }

    public static Texture2D LoadTexture(string strResource)
    {
        Texture2D texture = Resources.Load(strResource) as Texture2D;

        return texture;
    }

    public static void DestroyResource(string strResource)
    {
        Debug.Log("destroy resource : " + strResource);
        GameObject kOb = GameObject.Find(strResource);

        if (null != kOb)
        {
            GameObject.Destroy(kOb);
        }
        else
        {
            Debug.LogError("Cannot find resource with name (" + strResource + ") to release!");
        }
    }

	public static void ReplayAnimation(GameObject kGo){
		Animation[] anim = kGo.GetComponentsInChildren<Animation>();
		foreach(Animation each in anim){
			each.Stop();
			each.Play();			
		}
	}

    public static void CrossfadeAnimation(GameObject kGo, string strAnim, bool inactive = false)
    {
        Animation[] anim = kGo.GetComponentsInChildren<Animation>(inactive);
        foreach (Animation each in anim)
        {
            // Components without a clip of that name are skipped, so in a mixed hierarchy only the
            // parts that own the clip crossfade.
            if (null != each.GetClip(strAnim))
            {
                each.CrossFade(strAnim);
            }    
        }
    }

    public static void ReplayAnimatioinBackwards(GameObject kGo, float fSpeedScale, bool inactive = false)
    {
        Animation[] anim = kGo.GetComponentsInChildren<Animation>(inactive);
        foreach (Animation each in anim)
        {
            string strAnimName = string.Empty;
            // Looks up the state that wraps the component's default clip to get its name.
            // Components with no matching state keep an empty name and are skipped.
            foreach (AnimationState state in each)
            {
                if (each.animation.clip == state.clip)
                {
                    strAnimName = state.name;
                    break;
                }
            }

            if (strAnimName == string.Empty)
            {
                continue;
            }

            each.Stop();
            // A negative speed, with time set to the clip length, plays the clip from its end back
            // to its start. For example, fSpeedScale 2 gives speed -2, twice normal rate
            // backwards.
            each.animation[strAnimName].speed = -fSpeedScale;
            each.animation[strAnimName].time = each.animation[strAnimName].length;
            each.Play();
        }
    }

    public static void ReplayAnimatioinForwards(GameObject kGo, float fSpeedScale)
    {
        Animation[] anim = kGo.GetComponentsInChildren<Animation>();
        foreach (Animation each in anim)
        {
            string strAnimName = string.Empty;
            foreach (AnimationState state in each)
            {
                if (each.animation.clip == state.clip)
                {
                    strAnimName = state.name;
                    break;
                }
            }

            if (strAnimName == string.Empty)
            {
                continue;
            }

            each.Stop();
            each.animation[strAnimName].speed = fSpeedScale;
            each.animation[strAnimName].time = 0;
            each.Play();
        }
    }

    public static void SetAnimSpeedRange(GameObject kGo, float fMin, float fMax)
    {
        foreach (AnimationState each in kGo.animation)
        {
            // Each state draws its own random speed in the range, so clips on one object fall out
            // of step with each other.
            each.speed = Random.Range(fMin, fMax);
        }
    }

    public static void StopParticleEmitters(GameObject kGo)
    {
        ParticleEmitter[] pe = kGo.GetComponentsInChildren<ParticleEmitter>();
        foreach (ParticleEmitter each in pe)
        {
            // Emission is cut before the component is disabled, and StartParticleEmitters enables
            // them in the reverse order.
            each.emit = false;
            each.enabled = false;
        }
    }

    public static void StartParticleEmitters(GameObject kGo)
    {
        ParticleEmitter[] pe = kGo.GetComponentsInChildren<ParticleEmitter>();
        foreach (ParticleEmitter each in pe)
        {
            each.enabled = true;               
            each.emit = true;
        }
    }
}
