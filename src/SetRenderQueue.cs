/*
 * Every frame, sets each child renderer's shared materials to their shader's render queue plus
 * mRendererQueue, in edit mode too, using renderers gathered once in Start.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetRenderQueue : MonoBehaviour {
  public int mRendererQueue = 0;

  Renderer[] mRd;
  // Use this for initialization
  void Start () {
    mRd = GetComponentsInChildren<Renderer>();
  }
  
  // Update is called once per frame
  void Update () {
    if (mRd != null && mRd.Length > 0)
    {
      foreach (Renderer r in mRd)
      {
        if (r != null && r.sharedMaterials != null && r.sharedMaterials.Length > 0)
        {
          foreach (Material m in r.sharedMaterials)
          {
            m.renderQueue = m.shader.renderQueue + mRendererQueue;
          }
        }
      }
    }
  }
}
