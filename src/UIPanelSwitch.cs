/*
 * Turns every BoxCollider under this object, itself included, on or off together. Start collects
 * them recursively, and a SetCollider call made before Start has run is remembered and applied by
 * the next Update.
 */
using System.Collections.Generic;

using UnityEngine;

public class UIPanelSwitch : MonoBehaviour
{
    private List<BoxCollider> colliders;
    private bool todo = false;
    private bool state = false;

    void Start()
    {
        colliders = new List<BoxCollider>();
        GetColliders(transform);
    }

    void Update()
    {
        if (todo)
        {
            todo = false;
            SetCollider(state);
        }
    }

    void GetColliders(Transform t)
    {
        if (t != null)
        {
            BoxCollider kCollider = t.GetComponent<BoxCollider>();
            if (kCollider != null)
            {
                colliders.Add(kCollider);
            }
            for (int i = 0; i < t.childCount; i++)
            {
                GetColliders(t.GetChild(i));
            }
        }
    }

    /// <summary>
    /// Before Start only the last call takes effect, since each call overwrites state.
    /// </summary>
    public void SetCollider(bool bEnable)
    {
        if (colliders != null)
        {
            foreach (var kItem in colliders)
            {
                kItem.enabled = bEnable;
            }
        }
        else
        {
            todo = true;
            state = bEnable;
        }
    }
}
