/*
 * Throttles a button. A click disables its BoxCollider and, when m_bColorTween is set, turns child
 * sprites, labels and textures gray. Update counts time while the collider is off and re-enables
 * it, turning them white again, after m_fClickRepeatTime seconds (6 by default). Without a
 * BoxCollider on Awake the component does nothing.
 */
using UnityEngine;

public class UIButtonClickController : MonoBehaviour {

    public float m_fClickRepeatTime = 6.0f;

    private bool m_bInitSuccess = true;
    private float m_fClickTime;
    private BoxCollider m_kBoxCollider;

    public bool m_bColorTween;

    void Awake()
    {
        m_kBoxCollider = gameObject.GetComponent<BoxCollider>();
        if (m_kBoxCollider == null)
        {
            m_bInitSuccess = false;
            return;
        }
    }

    void Update()
    {
        if( m_bInitSuccess == false)
        {
            return;
        }

        // The timer only advances while the collider is disabled, including when other code
        // disabled it, and the collider is re-enabled once the limit is reached.
        if(m_kBoxCollider.enabled)
        {
            return;
        }

        // With the default of 6 seconds at 60 frames per second, this takes about 360 frames.
        m_fClickTime += Time.deltaTime;

        if(m_fClickTime < m_fClickRepeatTime)
        {
            return;
        }

        EnableButton();
    }

    void OnClick()
    {
        if(m_bInitSuccess == false)
        {
            return;
        }

        
        // Resets the timer so the full delay counts from this click.
        m_fClickTime = 0.0f;
        DisableButton();
    }

    /// <summary>
    /// Always turns the collider back on; child colors are only reset when m_bColorTween is set.
    /// </summary>
    private void EnableButton()
    {
        Color dstColor = Color.white;
        m_kBoxCollider.enabled = true;

        if (m_bColorTween == false)
        {
            return;
        }
        foreach (UISprite sprite in gameObject.GetComponentsInChildren<UISprite>())
        {
            sprite.color = dstColor;
        }
        foreach (UISlicedSprite slicedSprite in gameObject.GetComponentsInChildren<UISlicedSprite>())
        {
            slicedSprite.color = dstColor;
        }
        foreach (UILabel label in gameObject.GetComponentsInChildren<UILabel>())
        {
            label.color = dstColor;
        }
        foreach (UITexture tex in gameObject.GetComponentsInChildren<UITexture>())
        {
            tex.color = dstColor;
        }
    }

    private void DisableButton()
    {
        Color dstColor = Color.gray;
        m_kBoxCollider.enabled = false;

        if(m_bColorTween == false)
        {
            return;
        }
        foreach (UISprite sprite in gameObject.GetComponentsInChildren<UISprite>())
        {
            sprite.color = dstColor;
        }
        foreach (UISlicedSprite slicedSprite in gameObject.GetComponentsInChildren<UISlicedSprite>())
        {
            slicedSprite.color = dstColor;
        }
        foreach (UILabel label in gameObject.GetComponentsInChildren<UILabel>())
        {
            label.color = dstColor;
        }
        foreach (UITexture tex in gameObject.GetComponentsInChildren<UITexture>())
        {
            tex.color = dstColor;
        }
    }

}
