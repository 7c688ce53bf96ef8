/*
 * Drives level-of-detail rendering for groups of soldier units. Each Update checks every
 * registered group against the main camera's frustum and distance, then gives each unit a pooled
 * full model (LOD0), a pooled flat imposter mesh (LOD2) or nothing. Init must run after
 * m_imposterPool is filled and before any other call, because it builds the scene roots, the
 * shared imposter meshes, the per-type item pools, the group dictionary and the shadow pool.
 * Groups register through the public PlayAnimation. Update advances unit clocks and calls the
 * private PlayAnimation, which picks a level and hands each unit to SwitchLODLevel to swap items
 * and shadows.
 */
using UnityEngine;
using System.Collections.Generic;

public class ImposterSystem {

	private static ImposterSystem m_instance;
	/// <summary>
	/// Assigned from outside before Init. A group's player name is matched against each entry's
	/// m_name, and the first match wins.
	/// </summary>
	public List<ImposterPoolItem> m_imposterPool;
	/// <summary>
	/// Read by SwitchLODLevel. It is copied from a group's flag only for the length of one private
	/// PlayAnimation call and reset to false afterwards.
	/// </summary>
	public bool m_forceLOD0;
	/// <summary>
	/// Scene parents for pooled objects. Init places them at the origin with identity rotation and
	/// unit scale, so the localPosition written to a pooled item equals the unit's world position.
	/// </summary>
	private GameObject m_lod0Root;
	private GameObject m_lod1Root;
	private GameObject m_lod2Root;
	
	// the imposters that are playing
	private Dictionary<ImposterUnitGroup, ImposterPlayState> m_imposters;
	
	// the camera frutum culling
	private Plane[] m_frutumPlanes;
	
	// generated shared mesh datas
	private ImposterMesh m_imposterMesh;
	
	// instance final data
	private ShadowItemPool m_shadowPool;
	
	public ImposterSystem() {}
	
	/// <summary>
	/// Lazily creates the singleton. A fresh instance has no pool list, so m_imposterPool must be
	/// assigned before Init.
	/// </summary>
	public static ImposterSystem getInstance() {
		if(m_instance == null) {
			m_instance = new ImposterSystem();
		}
		return m_instance;
	}
	
	/// <summary>
	/// Only drops the reference and leaves pooled scene objects as they are; the next getInstance
	/// returns a new, uninitialised system.
	/// </summary>
	public static void ReleaseInstance() {
		if(m_instance != null) {
			m_instance = null;
		}
	}
	
	/// <summary>
	/// Asks every pool entry to free its own resources, leaving the group dictionary and shadow
	/// pool untouched.
	/// </summary>
	public void ReleaseResource() {
		for(int i = 0; i < m_imposterPool.Count; i++) {
			m_imposterPool[i].ReleasePoolResource();
		}
	}
	
	public ImposterMesh GetImposterMesh() {
		return m_imposterMesh;
	}
	
	/// <summary>
	/// Refreshes the frustum planes first, because cull and cullItem test against them, then
	/// advances every unit's clock and re-evaluates each group's detail level.
	/// </summary>
	public void Update(float dTime) {
		
		m_frutumPlanes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
		
		float realDeltaTime = Time.deltaTime;
		foreach(KeyValuePair<ImposterUnitGroup, ImposterPlayState> pair in m_imposters) {
			for(int i = 0; i < pair.Key.m_units.Length; i++) {
				ImposterUnit state = pair.Key.m_units[i];
				// A one-shot (death) animation marks the unit dead once its clock passes a random
				// 1 to 3 times its length, redrawn each frame. For a 2 s animation this happens
				// somewhere between 2 s and 6 s of clock time, after which SwitchLODLevel hides
				// the unit.
				if(state.m_oneShot && state.m_animTime > UnityEngine.Random.Range(1.0f, 3.0f) * state.m_animLength) {
					state.m_isDead = true;
				}
				// The clock uses Time.deltaTime scaled by the unit's speed, so a speed of 2
				// advances 2 s of animation per real second.
				state.m_animTime += realDeltaTime * state.m_animSpeed;
			}
			PlayAnimation(pair.Value.m_playerName, pair.Key, pair.Value.m_worldBound, ref pair.Value.m_frameToSkip);
		}

	}
	
	/// <summary>
	/// Returns the animation-length table of the first pool entry with this name, or null when none
	/// matches.
	/// </summary>
	public Dictionary<string, float> FindAnimInfo(string name) {
		foreach(ImposterPoolItem item in m_imposterPool) {
			if(item.m_name == name) {
				return item.m_animStates;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Order matters here. The roots must exist before _InitImposter parents pool items under them,
	/// and the mesh definitions must be initialised before _InitImposter generates meshes into
	/// them.
	/// </summary>
	public void Init(int shadowPoolSize) {
		
		m_lod0Root = new GameObject("LOD0_Root");
		m_lod0Root.transform.parent = null;
		m_lod0Root.transform.position = Vector3.zero;
		m_lod0Root.transform.rotation = Quaternion.identity;
		m_lod0Root.transform.localScale = Vector3.one;
		m_lod1Root = new GameObject("LOD1_Root");
		m_lod1Root.transform.parent = null;
		m_lod1Root.transform.position = Vector3.zero;
		m_lod1Root.transform.rotation = Quaternion.identity;
		m_lod1Root.transform.localScale = Vector3.one;
		m_lod2Root = new GameObject("LOD2_Root");
		m_lod2Root.transform.parent = null;
		m_lod2Root.transform.position = Vector3.zero;
		m_lod2Root.transform.rotation = Quaternion.identity;
		m_lod2Root.transform.localScale = Vector3.one;
		
		m_imposterMesh = new ImposterMesh();
		m_imposterMesh.InitMeshDefs();
		
		for(int i = 0; i < m_imposterPool.Count; i++) {
			_InitImposter(m_imposterPool[i]);
		}
		
		m_imposters = new Dictionary<ImposterUnitGroup, ImposterPlayState>();
		
		m_shadowPool = new ShadowItemPool();
		m_shadowPool.Init(shadowPoolSize);
	}
	
	public void SetShadowAngle(float angle) {
		if(m_shadowPool != null) {
			m_shadowPool.SetShadowAngle(angle);
		}
	}
	
	/// <summary>
	/// Returns null when the object has no Animation component; otherwise returns every state it
	/// holds, in enumeration order.
	/// </summary>
	private List<AnimationState> _ScanAnimation(GameObject go) {
		if(go.animation == null) {
			return null;
		}
		List<AnimationState> result = new List<AnimationState>();
		foreach(AnimationState state in go.animation) {
			result.Add(state);
		}
		return result;
	}
	
	/// <summary>
	/// Moves one unit to the requested level after adjusting the request: dead units get none, the
	/// forced flag turns any visible level into LOD0, and a LOD0 request falls back to LOD2 when
	/// the LOD0 pool is exhausted. Items from the previous level go back to their pools, with their
	/// shadows, before new ones are taken.
	/// </summary>
	private void SwitchLODLevel(ImposterPoolItem curItem, ImposterUnit state, Transform trans, LODLevel level, bool drawShadow)
	{
		if(state.m_isDead) {
			level = LODLevel.LOD_None;
		}
		
		if(m_forceLOD0 && level != LODLevel.LOD_None) {
			
			level = LODLevel.LOD_0;
			
		}
		
		// A unit already at LOD0 keeps its item, so this check only affects units that would need
		// a new one. For example, with m_lod0PoolSize 20 and 20 in use, a twenty-first unit is
		// drawn as LOD2.
		if(level == LODLevel.LOD_0 && state.m_lodLevel != LODLevel.LOD_0 && curItem.GetPoolUsed(LODLevel.LOD_0) >= curItem.m_lod0PoolSize) {
			level = LODLevel.LOD_2;
		}
		
		switch(level)
		{
			case LODLevel.LOD_0:
				LOD0Item item = null;
				
				// Reusing the held item keeps its existing shadow state; a shadow is only attached
				// when a new LOD0 item is taken.
				if(state.m_lodLevel == LODLevel.LOD_0) {
					item = state.m_lod0;
				} else {
					if(state.m_lodOther != null) {
						if(state.m_lodLevel == LODLevel.LOD_1) curItem.ReleaseLOD1(state.m_lodOther);
						else if(state.m_lodLevel == LODLevel.LOD_2) curItem.ReleaseLOD2(state.m_lodOther);
						if(state.m_lodOther.m_shadow != null) {
							m_shadowPool.ReleaseItem(state.m_lodOther.m_shadow);
							state.m_lodOther.m_shadow = null;
						}
						state.m_lodOther = null;
					}
					if(state.m_lod0 != null) {
						curItem.ReleaseLOD0(state.m_lod0);
						if(state.m_lod0.m_shadow != null)
						{
							m_shadowPool.ReleaseItem(state.m_lod0.m_shadow);
							state.m_lod0.m_shadow = null;
						}
						state.m_lod0 = null;
					}
					
					item = curItem.GetNextLOD0();
					if(item != null)
					{
						if(drawShadow) {
							item.m_shadow = m_shadowPool.GetNextItem();
						}
					}
				}
				
				if(item != null) {
					state.m_lodLevel = LODLevel.LOD_0;
					state.m_lod0 = item;
					// Copies the unit's world pose into local values, which works because the LOD0
					// root sits at the origin.
					item.m_transform.localPosition = trans.position;
					item.m_transform.localRotation = trans.rotation;
					item.m_transform.localScale = trans.localScale;

					Texture2D image = null;
					// The texture is chosen by side; for any other side it is set to null.
					if(state.m_miliSide == ESide.SIDE_Red) {
						image = Resources.Load("soldiers_red_3") as Texture2D;
					} else if(state.m_miliSide == ESide.SIDE_Blue) {
						image = Resources.Load("soldiers_blue_1") as Texture2D;
					}
					for(int i = 0; i < item.m_renderers.Length; i++) {
						item.m_renderers[i].material.mainTexture = image;
					}
					Animation anim = item.m_transform.gameObject.animation;
					if(anim != null) {
						anim.enabled = true;
						// Starting from the unit's own clock keeps the animation phase continuous
						// when a unit switches in from LOD2.
						anim[state.m_animName].time = state.m_animTime;
						anim.Play(state.m_animName);
					}
					
					if(item.m_shadow != null)
					{
						// The shadow uses the imposter shadow mesh for the current animation, or
						// no mesh when no definition exists.
						MeshDef def = m_imposterMesh.FindMesh(curItem.m_name, state.m_animName);
						MaterialCacheEntryContent cont = MaterialCache.getInstance().FindShadowMaterial(curItem.m_name, state);
						item.m_shadow.m_renderer.material = cont.m_Material;
						item.m_shadow.m_transform.localPosition = trans.position;
						item.m_shadow.m_meshFilter.mesh = def != null ? def.m_shadowMeshData : null;
					}
					
				} else {
					Debug.LogError("LOD 0 Failed! Current Used: " + curItem.m_name + " " + curItem.GetPoolUsed(LODLevel.LOD_0));
				}
			
			break;
			
			case LODLevel.LOD_2:
				LODItem item2 = null;
				// A unit staying at LOD2 keeps its item; only its shadow is added or returned to
				// follow drawShadow, which changes with camera distance.
				if(state.m_lodLevel == LODLevel.LOD_2) {
					item2 = state.m_lodOther;
					if(drawShadow && item2.m_shadow == null) {
						item2.m_shadow = m_shadowPool.GetNextItem();
					}
					if(!drawShadow && item2.m_shadow != null) {
						m_shadowPool.ReleaseItem(item2.m_shadow);
						item2.m_shadow = null;
					}
				} else {
					// Coming from another level, the unit first returns any LOD0 item with its
					// shadow, and any LOD1 item, before taking a LOD2 item.
					if(state.m_lod0 != null) {
						curItem.ReleaseLOD0(state.m_lod0);
						if(state.m_lod0.m_shadow != null)
						{
							m_shadowPool.ReleaseItem(state.m_lod0.m_shadow);
							state.m_lod0.m_shadow = null;
						}
						state.m_lod0 = null;
					}
					if(state.m_lodOther != null) {
						if(state.m_lodLevel == LODLevel.LOD_1) curItem.ReleaseLOD1(state.m_lodOther);
						state.m_lodOther = null;
					}

					item2 = curItem.GetNextLOD2();
					if(item2 != null) {
						if(drawShadow) {
							item2.m_shadow = m_shadowPool.GetNextItem();
						}
					}
				}
				
				if(item2 != null) {
					state.m_lodLevel = LODLevel.LOD_2;
					state.m_lodOther = item2;
					// A missing mesh definition is logged, and the item and its shadow are left
					// without a mesh.
					MeshDef def = m_imposterMesh.FindMesh(curItem.m_name, state.m_animName);
					if(def == null) {
						Debug.LogError(curItem.m_name + "can't find mesh " + state.m_animName);
					}
					item2.m_meshFilter.mesh = def != null ? def.m_meshData : null;
					item2.m_transform.localPosition = trans.position;
					item2.m_transform.localRotation = trans.rotation;
					item2.m_transform.localScale = trans.localScale;
					item2.m_curAnimation = state.m_animName;
					
					// The material is looked up by pool name and unit state. When none is cached,
					// the renderer keeps its previous material and the shadow is left unchanged.
					MaterialCacheEntryContent cont = MaterialCache.getInstance().FindMaterial(curItem.m_name, state);
					if(cont != null) {
						item2.m_renderer.material = cont.m_Material;
						if(item2.m_shadow != null) {
							item2.m_shadow.m_renderer.material = cont.m_ShadowMaterial;
							item2.m_shadow.m_transform.localPosition = trans.position;
							item2.m_shadow.m_meshFilter.mesh = def != null ? def.m_shadowMeshData : null;
						}
					}
					
				} else {
					Debug.LogError("LOD 2 Failed! Current Used: " + curItem.m_name + " " + curItem.GetPoolUsed(LODLevel.LOD_2));
				}
				
			break;
			
			// Returns whatever item the unit held, along with its shadow, and clears every
			// reference so the unit holds nothing.
			case LODLevel.LOD_None:
				if(state.m_lodLevel == LODLevel.LOD_0) {
					if(state.m_lod0 != null) {
						curItem.ReleaseLOD0(state.m_lod0);
						if(state.m_lod0.m_shadow != null)
						{
							m_shadowPool.ReleaseItem(state.m_lod0.m_shadow);
							state.m_lod0.m_shadow = null;
						}
					}
				} else if(state.m_lodLevel == LODLevel.LOD_1 || state.m_lodLevel == LODLevel.LOD_2) {
					if(state.m_lodOther != null) {
						if(state.m_lodLevel == LODLevel.LOD_1) curItem.ReleaseLOD1(state.m_lodOther);
						else if(state.m_lodLevel == LODLevel.LOD_2) curItem.ReleaseLOD2(state.m_lodOther);
						if(state.m_lodOther.m_shadow != null)
						{
							m_shadowPool.ReleaseItem(state.m_lodOther.m_shadow);
							state.m_lodOther.m_shadow = null;
						}
					}
				}
				state.m_lod0 = null;
				state.m_lodOther = null;
				state.m_lodLevel = LODLevel.LOD_None;
			break;
		}
	}
	
	/// <summary>
	/// Hides every unit of a registered group before unregistering it. With m_hidingAll set,
	/// PlayAnimation skips culling and sends each unit to LOD_None, returning its pooled items.
	/// m_hidingAll stays set afterwards.
	/// </summary>
	public void RemoveImposters(ImposterUnitGroup imposters) {
		if(imposters == null) {
			return;
		}
		ImposterPlayState state = null;
		if(m_imposters.TryGetValue(imposters, out state)) {
			imposters.m_hidingAll = true;
			PlayAnimation(state.m_playerName, imposters, state.m_worldBound, ref state.m_frameToSkip);
			m_imposters.Remove(imposters);
		}
	}
	
	/// <summary>
	/// Registers a group, or updates its pool name and bounds if already registered, keyed by the
	/// group object itself. No items change here; the work happens in the next Update.
	/// </summary>
	public void PlayAnimation(string name, ImposterUnitGroup imposters, Bounds bound) {
		if(imposters == null) {
			return;
		}
		ImposterPlayState state = null;
		if(!m_imposters.ContainsKey(imposters)) {
			state = new ImposterPlayState();
			m_imposters.Add(imposters, state);
		} else {
			state = m_imposters[imposters];
		}
		state.m_playerName = name;
		state.m_worldBound = bound;
	}
	
	/// <summary>
	/// Finds the pool entry for the group and returns false if none matches. The whole group is
	/// culled against its bounds first, and only when that result is LOD0 is each unit culled on
	/// its own, so far or hidden groups cost a single test.
	/// </summary>
	private bool PlayAnimation(string name, ImposterUnitGroup imposters, Bounds bound, ref int frameSkip) {
		
		ImposterPoolItem curItem = null;
		
		for(int i = 0; i < m_imposterPool.Count; i++) {
			ImposterPoolItem item = m_imposterPool[i];
			if(item.m_name == name) {
				curItem = item;
				break;
			}
		}
		
		if(curItem == null) return false;
		
		float sqrMagnitude = 0.0f;
		LODLevel level = LODLevel.LOD_None;
		if(!imposters.m_hidingAll) {
			level = cull(curItem, bound, ref sqrMagnitude); //sqrMagnitude is distance square from camera
		}
		
		m_forceLOD0 = imposters.m_forceLOD0;
		
		// The group-level result applies to every unit. Shadows are drawn below a squared distance
		// of 20000 (about 141 units). Beyond 30000 (about 173 units) each unit waits 4 frames
		// after a switch, so it is only updated every fifth frame.
		if(level == LODLevel.LOD_None || level == LODLevel.LOD_2) {
			
			ImposterUnit[] units = imposters.m_units;

			bool drawShadow = false;
			bool stippleFarest = false;
			if(sqrMagnitude < 20000.0f)
			{
				drawShadow = true;
			}
			else if(sqrMagnitude > 30000.0f)
			{
				stippleFarest = true;
			}
			
			for(int c = 0; c < units.Length; c++) {
				if(units[c].m_frameToWait >= 1) {
					units[c].m_frameToWait--;
					continue;
				}
				SwitchLODLevel(curItem, units[c], units[c].m_transform, level, drawShadow);
				
				if(stippleFarest && units[c].m_frameToWait == 0) {
					units[c].m_frameToWait = 4;
				}
			}
		} else {
			
			ImposterUnit[] units = imposters.m_units;
			
			// The per-unit test uses a box the size of the pool's local bound, centred on each
			// unit, and always requests shadows.
			Bounds testBound = new Bounds();
			testBound.size = curItem.m_localBound.size;
			for(int c = 0; c < units.Length; c++) {
				testBound.center = units[c].m_transform.position;
				LODLevel curLevel = cullItem(curItem, testBound, ref sqrMagnitude);
				SwitchLODLevel(curItem, units[c], units[c].m_transform, curLevel, true);
			}
			
		}
		
		m_forceLOD0 = false;
		
		return true;
	}
	
	/// <summary>
	/// Tests the whole group. Inside the frustum it returns LOD0 when the squared camera distance
	/// is below 4 times the bound's x*z footprint, otherwise LOD2; outside the frustum it returns
	/// LOD_None. For example, a 10 by 5 footprint gives 50, so LOD0 applies below a squared
	/// distance of 200 (about 14.1 units).
	/// </summary>
	private LODLevel cull(ImposterPoolItem item, Bounds bound, ref float sqrMagnitude) {
		if(GeometryUtility.TestPlanesAABB(m_frutumPlanes, bound)) {
			sqrMagnitude = (bound.center - Camera.main.transform.position).sqrMagnitude;
			float sq = bound.size.x * bound.size.z;
			if(sqrMagnitude < 4.0f * sq) {
				return LODLevel.LOD_0;
			} else {
				return LODLevel.LOD_2;
			}
		}
		return LODLevel.LOD_None;
	}
	
	/// <summary>
	/// Tests one unit using the thresholds from _InitImposter. With m_sqrStippling (50, 150, 100),
	/// a squared distance under 150 gives LOD0, and anything from 150 up gives LOD2 because it also
	/// exceeds 50. Outside the frustum the result is LOD_None.
	/// </summary>
	private LODLevel cullItem(ImposterPoolItem item, Bounds bound, ref float sqrMagnitude) {
		if(GeometryUtility.TestPlanesAABB(m_frutumPlanes, bound)) {
			sqrMagnitude = (bound.center - Camera.main.transform.position).sqrMagnitude;
			if(sqrMagnitude < item.m_sqrStippling.y) {
				return LODLevel.LOD_0;
			} else if(sqrMagnitude > item.m_sqrStippling.x) {
				return LODLevel.LOD_2;
			}
		}
		return LODLevel.LOD_None;
	}
	
	/// <summary>
	/// Prepares one pool entry. A temporary prefab instance supplies the local bound and scale,
	/// then the LOD0 and LOD2 pools are filled with disabled objects.
	/// </summary>
	private void _InitImposter(ImposterPoolItem item) {
		if(item.m_lod0Prefab) {
			
			GameObject instance = (GameObject)Object.Instantiate(item.m_lod0Prefab);
			if(instance == null) {
				Debug.LogError("Init Imposter LOD0 Prefab Failed! This Imposter is invalid!");
				item.m_isValid = false;
				return;
			}
			
			item.m_localBound = item.GetBound(instance);
			
			// Materials and one imposter mesh per animation key are generated up front, so
			// SwitchLODLevel only has to look them up.
			MaterialCache.getInstance().CacheMaterials(item.m_name, item.m_animStates);
			
			foreach(string animVariant in item.m_animStates.Keys) {
				m_imposterMesh.GenerateImposterMesh(item.m_name, animVariant);
			}
			
			Vector3 scale = instance.transform.lossyScale;
			float maxScale = Mathf.Max(scale.x, Mathf.Max(instance.transform.lossyScale.y, instance.transform.lossyScale.z));
			// Squares the LOD distance and scales it by the largest lossy scale axis. For example,
			// m_lodDistance 10 and scale 1 give 100, so the thresholds become (50, 150, 100).
			float distance = item.m_lodDistance * item.m_lodDistance * maxScale * maxScale;
			item.m_sqrStippling = new Vector3(distance - 0.5f * distance, distance + 0.5f * distance, distance);
			
			// The measuring instance is deactivated, not destroyed.
			instance.SetActive(false);
		}
		
		if(item.m_lod0PoolSize > 0) {
			item.m_lod0Items = new List<LOD0Item>(item.m_lod0PoolSize);
			for(int i = 0;i < item.m_lod0PoolSize; i++) {
				GameObject instance = (GameObject)Object.Instantiate(item.m_lod0Prefab);
				if(instance != null) {
					instance.transform.parent = m_lod0Root.transform;

					LOD0Item newItem = new LOD0Item();

					newItem.m_transform = instance.transform;
					newItem.m_renderers = instance.GetComponentsInChildren<Renderer>();

					newItem.Enable(false);
					item.m_lod0Items.Add(newItem);
				} else {
					// A null entry keeps the list length equal to the configured pool size.
					item.m_lod0Items.Add(null);
				}
			}
		}
		
		if(item.m_lod2PoolSize > 0) {
			item.m_lod2Items = new List<LODItem>(item.m_lod2PoolSize);
			for(int i = 0;i < item.m_lod2PoolSize; i++) {
				// LOD2 items are bare objects with a mesh filter and renderer; SwitchLODLevel
				// assigns their mesh and material when they are used.
				GameObject instance = new GameObject();
				if(instance != null) {
					instance.transform.parent = m_lod2Root.transform;
					MeshFilter meshFilter = instance.AddComponent<MeshFilter>();
					LODItem newItem = new LODItem();
					newItem.m_transform = instance.transform;
					newItem.m_renderer = instance.AddComponent<MeshRenderer>();
					newItem.m_meshFilter = meshFilter;
					newItem.Enable(false);
					item.m_lod2Items.Add(newItem);
				} else {
					item.m_lod2Items.Add(null);
				}
			}
		}
		
	}
}
