/*
 * Plays baked vertex animation on a MeshFilter by copying precomputed vertex frames into the mesh.
 * The static GenerateAnimationCache registers frame data with SampAnimSystem per military type, at
 * a frame rate chosen from the quality level; ReleaseAnimationCache removes it. An instance stays
 * disabled until PlayAnimation selects a clip, loads its first frame, UVs and triangles, and
 * enables Update. Update then advances time by the speed scale, picks or blends frames, and raises
 * m_kCallBack for clip events crossed this frame. m_eMilitype, set by SetPrefab, indexes the name
 * tables; if it is unset, the enum's zero value is used.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/*模型的帧动画*/
[RequireComponent(typeof(MeshFilter))]
public class MeshAnimation : MonoBehaviour 
{
	public delegate void CallBack(int nValue);
	
	public MeshFilter m_kMeshFilter;
	public Bounds m_kBounds;

	/// <summary>
	/// Indexed by (int)EMiliType. Empty entries are skipped when building the cache.
	/// </summary>
	public static string[] MILITARY_PREFAB_NAMES = new string[]{
		"qiangbing_1_Prefab", "gongbing_1_Prefab", "qibing_1_prefab", //刘备新手
		string.Empty, string.Empty, string.Empty, string.Empty,
		"qiangbing_2_Prefab", "qiangbing_3_Prefab",
		"gongbing_2_Prefab", "gongbing_3_Prefab",
		"qibing_2_prefab", "qibing_3_prefab"
	};
	
	/// <summary>
	/// Clip names to bake per type, kept parallel to MILITARY_PREFAB_NAMES so index i matches in
	/// both tables.
	/// </summary>
	public static List<string>[] MILITARY_ANIM_NAMES = new List<string>[]{
		new List<string>(){"attack1", "attack2", "die", "hit", "idle1", "idle2", "run"}, //下邳军团
		new List<string>(){"attack1", "attack2", "die", "hit", "idle1", "idle2", "run"}, //下邳军团
		new List<string>(){"attack1", "attack2", "die", "hit", "idle1", "idle2", "run"}, //下邳军团
		new List<string>(),
		new List<string>(),
		new List<string>(),
		new List<string>(),
		new List<string>(){"attack1", "attack2", "die", "hit", "idle1", "idle2", "run"}, //豫州军团
		new List<string>(){"attack1", "attack2", "die", "hit", "idle1", "idle2", "run"}, //豫州军团
		new List<string>(){"attack1", "attack2", "die", "hit", "idle1", "idle2", "run"}, //徐州军团
		new List<string>(){"attack1", "attack2", "die", "hit", "idle1", "idle2", "run"}, //徐州军团
		new List<string>(){"attack1", "attack2", "die", "hit", "idle1", "idle2", "run"}, //兖州军团
		new List<string>(){"attack1", "attack2", "die", "hit", "idle1", "idle2", "run"}, //兖州军团
	};

	bool m_bPlay = true;
	float m_fSpeedScale = 1.0f;
	EMiliType m_eMilitype;
	SampAnimSystem.PrefabAnimInfo m_kPrefabAnimInfo;
	SampAnimSystem.MeshAnimInfo m_kMeshAnimInfo;
	/// <summary>
	/// Playback time in seconds since the clip started, scaled by m_fSpeedScale.
	/// </summary>
	float m_fTime;
	/// <summary>
	/// Last fractional frame written to the mesh, so vertices are rewritten only when the frame
	/// changes.
	/// </summary>
	float m_fIndex;
	
	/// <summary>
	/// Receives each animation event's integer parameter when playback passes that event's time.
	/// </summary>
	public event CallBack m_kCallBack;
	
	public static void GenerateAnimationCache()
	{
		float fFramerate;
		switch (Singleton<QualityManager> .Instance().CurrentQualityLevel) {
		case QualityLevel.Medium:
			fFramerate = 24.0f;
			break;
		case QualityLevel.High:
			fFramerate = 30.0f;
			break;
		default:
			fFramerate = 15.0f;
			break;
		}
		// Seconds per frame. For example, Medium quality gives 1/24, about 0.0417 s.
		float fFrequecy = 1.0f / fFramerate;
		for (int i = 0; i < MILITARY_PREFAB_NAMES.Length; ++i) {
			// A type is baked only if it has a prefab name and the battle system reports it in
			// use.
			if (MILITARY_PREFAB_NAMES[i] != string.Empty && Singleton<SYSBattleSystem>.Instance().IsMiliUsing((EMiliType)i))
			{
				SampAnimSystem.Instance().Add(MILITARY_PREFAB_NAMES[i], fFrequecy, MILITARY_ANIM_NAMES[i]);
			}
		}
	}
	
	public static void ReleaseAnimationCache()
	{
		for (int i = 0; i < MILITARY_PREFAB_NAMES.Length; ++i) {
			SampAnimSystem.Instance().Remove(MILITARY_PREFAB_NAMES[i]);
		}
	}
	
	void Awake() {
		// Stays disabled so Update does nothing until PlayAnimation has loaded a clip.
		enabled = false;
		
		// Vertices are rewritten nearly every frame, so the mesh is flagged dynamic.
		m_kMeshFilter.mesh.MarkDynamic();
		
		m_kBounds.size = new Vector3(1.0f, 1.0f, 1.0f);
	}

	public void SetPrefab(EMiliType eMilitype)
	{
		m_eMilitype = eMilitype;
		m_kPrefabAnimInfo = SampAnimSystem.Instance().GetPrefabAnimInfo(MILITARY_PREFAB_NAMES[(int)m_eMilitype]);
		if (null == m_kPrefabAnimInfo)
		{
			Debug.LogError("m_kPrefabAnimInfo init error");
			return;
		}
	}
	
	/*函数功能:播放动画*/
	public void PlayAnimation(string strAnimation)
	{
		if (null == m_kPrefabAnimInfo)
		{
			m_kPrefabAnimInfo = SampAnimSystem.Instance().GetPrefabAnimInfo(MILITARY_PREFAB_NAMES[(int)m_eMilitype]);
		}
		
		if (null == m_kPrefabAnimInfo)
		{
			return;
		}
		
		if (!m_kPrefabAnimInfo.m_kVertices.ContainsKey(strAnimation) && !m_kPrefabAnimInfo.m_kVertices.ContainsKey(strAnimation))
		{
			Debug.LogError("prefab: [" + m_kPrefabAnimInfo.m_strPrefab + "] doesn't have animation: [" + strAnimation + "]");
			return;
		}
		m_kMeshAnimInfo = m_kPrefabAnimInfo.m_kVertices[strAnimation];
		
		// Seeds the working vertex buffer with frame 0, the first m_iNumVertices entries of the
		// flattened frame list.
		Array.Copy(m_kMeshAnimInfo.m_kMeshList, 0, m_kMeshAnimInfo.m_kVertexList, 0, m_kMeshAnimInfo.m_iNumVertices);
		m_kMeshFilter.mesh.vertices = m_kMeshAnimInfo.m_kVertexList;
		m_kMeshFilter.mesh.uv = m_kPrefabAnimInfo.m_kUV;
		m_kMeshFilter.mesh.triangles = m_kPrefabAnimInfo.m_kTriangles;
		
		// Resetting time makes each PlayAnimation call start the clip from its first frame.
		m_fTime = 0.0f;
		enabled = true;
	}
	
	public void SetSpeedScale(float fSpeedScale)
	{
		m_fSpeedScale = fSpeedScale;
	}
	
	/// <summary>
	/// Pausing only returns early from Update, so time, frame and pending events hold until Resume.
	/// </summary>
	public void Stop()
	{
		m_bPlay = false;
	}
	
	public void Resume()
	{
		m_bPlay = true;
	}
	
	/*侦刷新*/
	/*刷新动画*/
	void Update()
	{
		if (!m_bPlay)
		{
			return;
		}
		float fIndex = 0.0f;
		int iIndex1 = 0;
		int iIndex2 = 0;
		if (m_kMeshAnimInfo.m_eWrapMode == WrapMode.Loop || m_kMeshAnimInfo.m_eWrapMode == WrapMode.Default)
		{
			// Fractional frame position. For example, time 0.1 at 1/30 s per frame gives 3.0; with
			// 10 frames the value wraps modulo 10.
			fIndex = (m_fTime / m_kPrefabAnimInfo.m_fFrequency) % m_kMeshAnimInfo.m_iNumFrames;
			// Past the last frame, time resets so the loop restarts. This frame blends from the
			// floor frame toward frame 0 (offset 0).
			if (m_fTime / m_kPrefabAnimInfo.m_fFrequency > m_kMeshAnimInfo.m_iNumFrames - 1)
			{
				m_fTime = 0.0f;
				iIndex1 = m_kMeshAnimInfo.m_iNumVertices * (int)Math.Floor(fIndex);
				iIndex2 = 0;
			}
			else
			{
				// Vertex offsets of the frames on each side of fIndex, computed as frame number
				// times vertex count.
				iIndex1 = m_kMeshAnimInfo.m_iNumVertices * (int)Math.Floor(fIndex);
				iIndex2 = m_kMeshAnimInfo.m_iNumVertices * (int)Math.Ceiling(fIndex);
			}
		}
		else if (m_kMeshAnimInfo.m_eWrapMode == WrapMode.Once)
		{
			// A clip with WrapMode.Once returns here after its last frame without advancing time,
			// so the final vertices stay on screen.
			fIndex = (m_fTime / m_kPrefabAnimInfo.m_fFrequency) % m_kMeshAnimInfo.m_iNumFrames;
			if (m_fTime / m_kPrefabAnimInfo.m_fFrequency > m_kMeshAnimInfo.m_iNumFrames - 1)
			{
				enabled = true;
				return;
			}
			iIndex1 = m_kMeshAnimInfo.m_iNumVertices * (int)Math.Floor(fIndex);
			iIndex2 = m_kMeshAnimInfo.m_iNumVertices * (int)Math.Ceiling(fIndex);
		}
		else
		{
			return;
		}
		
		if (m_fIndex != fIndex)
		{
			m_fIndex = fIndex;
			if (Singleton<QualityManager>.Instance().CurrentQualityLevel == QualityLevel.High) {
				// High quality blends neighbouring frames by the fractional part; for example,
				// fIndex 3.25 mixes frames 3 and 4 at 0.25. Other quality levels copy the lower
				// frame as is.
				float fDeltaIndex = m_fIndex % 1f;
				for (int i = 0; i < m_kMeshAnimInfo.m_iNumVertices; ++i) {
					m_kMeshAnimInfo.m_kVertexList[i] = Vector3.Lerp(m_kMeshAnimInfo.m_kMeshList[iIndex1 + i], m_kMeshAnimInfo.m_kMeshList[iIndex2 + i], fDeltaIndex);
				}
			} else {
				Array.Copy(m_kMeshAnimInfo.m_kMeshList, iIndex1, m_kMeshAnimInfo.m_kVertexList, 0, m_kMeshAnimInfo.m_iNumVertices);
			}
			m_kMeshFilter.mesh.vertices = m_kMeshAnimInfo.m_kVertexList;
		}
		
		if (null != m_kMeshAnimInfo.kAnimationEvent) {
			foreach (SampAnimSystem.AnimEventInfo kAnimEventInfo in m_kMeshAnimInfo.kAnimationEvent) {
				// An event fires when its time lies in [m_fTime, m_fTime + step). Each event
				// therefore triggers once per pass even when whole frames are skipped.
				if (m_fTime <= kAnimEventInfo.fTime && m_fTime + Time.deltaTime * m_fSpeedScale > kAnimEventInfo.fTime) {
					if (null != m_kCallBack) { m_kCallBack(kAnimEventInfo.intParam); }
					if (m_kMeshAnimInfo.m_strAnimation != "attack2") {
						Debug.LogError("shot by " + m_kMeshAnimInfo.m_strAnimation);
					}
				}
			}
		}
		
		// Uses the same scaled step as the event window. A scale of 0.5 plays at half speed, and 0
		// freezes playback.
		m_fTime += Time.deltaTime * m_fSpeedScale;
		
		// Copies the mesh bounds, which follow the vertices just assigned, into the public field.
		m_kBounds = m_kMeshFilter.mesh.bounds;
	}
	
	void OnDestroy()
	{
		m_kPrefabAnimInfo = null;
		m_kMeshAnimInfo = null;
	}
}
