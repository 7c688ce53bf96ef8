/*
 * Lays out a horizontal row of pooled sprites from a list of sprite names, centred on this object,
 * and applies a shared alpha, colour and depth to the whole pool. Show fills the first sprites in
 * order and places them edge to edge by their scaled widths. Update keeps each sprite's colour
 * alpha equal to the public field a every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIAtlasTypography : MonoBehaviour
{
    public List<UISprite> m_kSpriteList = new List<UISprite>();
    /// <summary>
    /// Alpha that Update writes into every sprite's colour each frame, so animating this field
    /// fades the whole row.
    /// </summary>
    public float a = 1;
    /// <summary>
    /// Multiplier applied to each sprite's scale after MakePixelPerfect in Show.
    /// </summary>
    public float scale = 1;

    void Update()
    {
        foreach (UISprite sprite in m_kSpriteList)
        {
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, a);
        }
    }

    public void Show(List<string> kSpriteNameList, float offset = 0, bool flatAtlas = true)
    {
        if (flatAtlas)
        {
            // Hiding the whole pool first keeps sprites left over from a longer earlier string
            // hidden; with flatAtlas false they keep their previous state.
            _setAllActive(false);
        }

        // More names than pooled sprites is rejected, after the pool has already been hidden when
        // flatAtlas is true.
        if (kSpriteNameList.Count > m_kSpriteList.Count)
        {
            Debug.LogError("[UIAtlasTypography] sprite out of range");
            return;
        }

        float width = 0;
        List<float> Xoffset = new List<float>();
        for (int i = 0; i < kSpriteNameList.Count; i++)
        {
            m_kSpriteList[i].spriteName = kSpriteNameList[i];
            m_kSpriteList[i].MakePixelPerfect();
            m_kSpriteList[i].gameObject.transform.localScale *= scale;
            float xScale = m_kSpriteList[i].gameObject.transform.localScale.x;
            // Each sprite's left offset is the sum of the widths before it, with scale x used as
            // the width.
            Xoffset.Add(width);
            width += xScale;
            m_kSpriteList[i].gameObject.SetActive(true);
        }
        if (flatAtlas)
        {
            float x = width / 2;
            for (int i = 0; i < Xoffset.Count; i++)
            {
                // Example: widths 20 and 30 give a width of 50 and x of 25, placing the sprites at
                // -25 and -5. An offset of 2 pulls the second sprite to -7, so each step tightens
                // the gap by offset.
                float localx = -x + Xoffset[i] - offset * i;
                m_kSpriteList[i].transform.localPosition = new Vector3(localx, 0, 0);
            }
        }
    }

    public void SetAlpha(float fAlpha)
    {
        foreach (UISprite sprite in m_kSpriteList)
        {
            sprite.alpha = fAlpha;
        }
    }
    public void SetColor(float r, float g, float b)
    {
        foreach (UISprite sprite in m_kSpriteList)
        {
            // Keeps each sprite's current alpha so only the colour channels change.
            float tempA = sprite.alpha;
            sprite.color = new Color(r,g,b,tempA);
        }
    }
    public void SetColor(Color clr)
    {
        foreach (UISprite sprite in m_kSpriteList)
        {
            float tempA = sprite.alpha;
            sprite.color = new Color(clr.r, clr.g, clr.b, tempA);
        }
    }
    public void SetDepth(int nDepth)
    {
        foreach (UISprite sprite in m_kSpriteList)
        {
            sprite.depth = nDepth;
        }
    }
    private void _setAllActive(bool bActive)
    {
        foreach (UISprite sprite in m_kSpriteList)
        {
            sprite.gameObject.SetActive(bActive);
        }
    }
}
