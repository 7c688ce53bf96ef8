/*
 * Holds 32 per-frame shadow materials with atlas offsets, laid out like MaterialCache entries.
 */
using UnityEngine;

class ShadowMaterialCacheEntryContent
{
    public float m_OffsetX;
    public float m_OffsetY;
    public Material m_ShadowMaterial;
}

class ShadowMaterialCacheEntry
{
    public static readonly int ENTRY_NUMS = 32;
    public ShadowMaterialCacheEntryContent[] m_EntryContent;
}
