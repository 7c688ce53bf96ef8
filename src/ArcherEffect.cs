/*
 * Simulates a volley of arrows, one for each unit in an ImposterUnitGroup that is neither dead nor
 * one-shot, each flying from its unit to a random point in a target box. SetSrcDst stores the
 * source, target and bounds, picks a vertical-speed curve from the battlefield by height
 * difference, then calls Start, whose Init fetches the arrow pool and allocates the arrows. Each
 * Update waits out an arrow's random delay, then moves it with constant horizontal speed plus
 * curve-driven vertical speed and pushes the result to the pool avatar. Every two m_duration the
 * volley restarts: arrows of units that died or became one-shot are released and the rest are
 * re-aimed.
 */
using UnityEngine;

public class ArcherEffect : EffectBase
{
    public Transform m_start;
    public Vector3 m_target;

    public BattlefieldArrowPool.eArrowColor m_eClr;
    public AnimationCurve m_curve;
    public float m_duration = 1.5f;

    /// <summary>
    /// Target area; SetSrcDst caps its x and z extents at 10, so arrows land within a 20 by 20
    /// footprint around the center.
    /// </summary>
    Bounds m_bounds;

    /// <summary>
    /// Per-arrow flight state; arrowID is the pool handle and is set to -1 once released, and
    /// unitIndex points back into m_unitGroup.m_units so the arrow can be re-aimed from its unit.
    /// </summary>
    private class ArrowDef
    {
        public int arrowID;
        public Vector3 position;
        public Vector3 curVelH;
        public Vector3 curVelV;
        public float duration;
        public float accumTime;
        public float delayTime;
        public int unitIndex;
    }

    private BattlefieldArrowPool m_kArrowPool;
    System.Collections.Generic.List<ArrowDef> m_Arrows;
    /// <summary>
    /// One random offset per alive unit, created in Init and indexed by the arrow's list position;
    /// each flying frame adds it scaled by m_randomNumber as jitter.
    /// </summary>
    private Vector3[] m_randoms;
    private float m_randomNumber;
    private ImposterUnitGroup m_unitGroup;
    /// <summary>
    /// Volley clock; reaching twice m_duration recycles every arrow.
    /// </summary>
    private float m_accumTime;

    const float S_FIXED_DIST = 20.0f;

    public ArcherEffect(AnimationCurve curve, float duration, float random, ImposterUnitGroup group)
    {
        m_curve = curve;
        m_duration = duration;
        m_randomNumber = random;
        m_unitGroup = group;
    }

    public override void Start()
    {
        base.Start();
        Init();
    }

    public override void SetSrcDst(Transform src, Vector3 dst, Bounds bound)
    {
        m_start = src;
        m_target = dst;
        m_bounds = bound;

        m_bounds.extents = new Vector3(Mathf.Min(m_bounds.extents.x, 10.0f),
            m_bounds.extents.y, Mathf.Min(m_bounds.extents.z, 10.0f));

        // The first child's position, when there is one, is the launch point used for the height
        // comparison; otherwise the source itself.
        Transform trm = src.childCount > 0 ? src.GetChild(0) : null;
        Vector3 pos = src.position;
        if (trm != null)
        {
            pos = trm.position;
        }
        // substract the height first
        float distance = pos.y - dst.y;
        // Height difference within ±2 picks the ground curve, source more than 2 above picks
        // wall-to-ground, anything else ground-to-wall. E.g. source y 17.9 over target y 0 gives
        // 17.9, so wall-to-ground; exactly 2 or -2 falls to ground-to-wall.
        if (distance < 2.0f && distance > -2.0f)
        {
            m_curve = Singleton<CupCountryInstance>.Instance().BattleField.m_groundCurve;
        }
        else if (distance > 2.0f)
        {
            m_curve = Singleton<CupCountryInstance>.Instance().BattleField.m_wallToGroundCurve;
        }
        else
        {
            m_curve = Singleton<CupCountryInstance>.Instance().BattleField.m_groundToWallCurve;
        }
        // Start runs Init, which returns early once inited, so a repeated SetSrcDst keeps the
        // existing arrows; the new bounds apply at the next re-aim.
        Start();
    }

    /// <summary>
    /// Parks each arrow's avatar at the origin, returns it to the pool and clears m_inited so a
    /// later Init allocates a fresh list.
    /// </summary>
    public override void Fini()
    {
        base.Fini();
        m_inited = false;
        for (int i = 0; i < m_Arrows.Count; i++)
        {
            ArrowDef old = m_Arrows[i];
            old.position = Vector3.zero;
            old.accumTime = 0.0f;
            m_kArrowPool.UpdateArrowAvatar(old.arrowID, old.position, Vector3.zero);
            m_kArrowPool.ReleaseArrow(old.arrowID);
        }
    }

    /// <summary>
    /// Hides arrows at the origin but keeps them allocated; returns at once before a successful
    /// Init, since m_Arrows would not exist yet.
    /// </summary>
    public override void Finish()
    {
        if (!m_inited)
        {
            return;
        }
        for (int i = 0; i < m_Arrows.Count; i++)
        {
            ArrowDef old = m_Arrows[i];
            old.position = Vector3.zero;
            old.accumTime = 0.0f;
            m_kArrowPool.UpdateArrowAvatar(old.arrowID, old.position, Vector3.zero);
        }
        base.Finish();
    }

    /// <summary>
    /// Aims an arrow from a unit: lifts the start by 1.8, picks a flight time between two thirds of
    /// m_duration and m_duration and a delay up to half of m_duration, then sets horizontal speed
    /// so the arrow crosses the distance to its target in exactly its flight time. E.g. distance 30
    /// and flight time 1.2 give 25 per second.
    /// </summary>
    private void _SetArrowPos(ArrowDef newArrow, Vector3 pos)
    {
        pos.y += 1.8f;
        newArrow.position = pos;

        float duration = Random.Range(m_duration / 1.5f, m_duration);
        newArrow.duration = duration;
        newArrow.accumTime = 0.0f;
        newArrow.delayTime = Random.Range(0.0f, m_duration / 2);
        newArrow.curVelH = Vector3.zero;

        // insideUnitSphere scaled by the extents gives an offset inside the bounds' horizontal
        // ellipse.
        Vector3 rvec = Random.insideUnitSphere;
        rvec.x = m_bounds.extents.x * rvec.x;
        rvec.y = 0.0f;
        rvec.z = m_bounds.extents.z * rvec.z;
        Vector3 aim = m_bounds.center + rvec - pos;
        // Flattening keeps curVelH horizontal; vertical motion comes only from the curve in _Play.
        aim.y = 0.0f;
        float iniDist = aim.magnitude;
        float cvH = iniDist / duration;
        aim.Normalize();
        newArrow.curVelH = aim * cvH;
        newArrow.curVelV = Vector3.zero;
    }

    /// <summary>
    /// Skipped units get no entry, so list positions do not match unit indices, which is why each
    /// arrow stores unitIndex.
    /// </summary>
    private void _AllocArrows()
    {
        for (int i = 0; i < m_unitGroup.m_units.Length; i++)
        {
            if (m_unitGroup.m_units[i].m_isDead || m_unitGroup.m_units[i].m_oneShot)
            {
                continue;
            }
            ArrowDef kNewEntry = new ArrowDef();
            kNewEntry.arrowID = m_kArrowPool.ApplyArrow(m_eClr);
            kNewEntry.unitIndex = i;

            _SetArrowPos(kNewEntry, m_unitGroup.m_units[i].m_transform.position);
            m_Arrows.Add(kNewEntry);
        }
    }

    /// <summary>
    /// Fails without allocating if the pool can't be found or no source has been set; m_inited
    /// stays false, so a later Start retries.
    /// </summary>
    public override bool Init()
    {
        if (m_inited)
        {
            return true;
        }
        if (m_kArrowPool == null)
        {
            m_kArrowPool = Singleton<CupCountryInstance>.Instance().BattleField.GetArrowPool();
        }

        if (m_kArrowPool == null)
        {
            Debug.LogError("Can't Find Arrow Pool in the Scene Hierarchy");
            m_inited = false;
            return m_inited;
        }

        if (m_start == null)
        {
            return false;
        }

        m_Arrows = new System.Collections.Generic.List<ArrowDef>(m_unitGroup.m_aliveCount);

        m_randoms = new Vector3[m_unitGroup.m_aliveCount];

        for (int i = 0; i < m_unitGroup.m_aliveCount; i++)
        {
            m_randoms[i] = Random.insideUnitSphere;
        }

        _AllocArrows();

        m_inited = true;
        return m_inited;
    }

    /// <summary>
    /// Arrows advance only on frames where the base reports the effect inited, playing, triggered
    /// and past its delay.
    /// </summary>
    public override bool Update(float dTime)
    {
        if (!base.Update(dTime))
        {
            return false;
        }

        _Play(dTime);

        return true;
    }

    void _Play(float dTime)
    {
        m_accumTime += dTime;
        // The longest delay plus flight is 1.5 m_duration, below the 2 m_duration period, so every
        // arrow has landed before it is re-aimed.
        if (m_accumTime >= m_duration + m_duration)
        {
            m_accumTime = 0.0f;
            _ResetAndReleaseUnUsedArrows();
        }

        for (int i = 0; i < m_Arrows.Count; i++)
        {
            ArrowDef arrow = m_Arrows[i];
            if (arrow.arrowID == -1)
            {
                continue;
            }

            Vector3 dirPos = Vector3.zero;
            arrow.accumTime += dTime;

            // A landed arrow is parked 20 below ground until the next volley; during its delay it
            // stays at its start with zero velocity.
            if (arrow.accumTime > arrow.delayTime + arrow.duration)
            {
                arrow.position = new Vector3(0, -20.0f, 0.0f);
            }
            else if (arrow.accumTime > arrow.delayTime)
            {
                // The curve is sampled at normalized flight progress 0..1 and used as vertical
                // speed, not height; e.g. 0.6 s into a 1.2 s flight samples it at 0.5.
                arrow.curVelV.y = m_curve.Evaluate((arrow.accumTime - arrow.delayTime) / arrow.duration);

                dirPos = arrow.curVelH + arrow.curVelV;

                arrow.position += dirPos * dTime;
                arrow.position += m_randoms[i] * m_randomNumber;
            }

            // dirPos is the current velocity and is zero outside flight.
            m_kArrowPool.UpdateArrowAvatar(arrow.arrowID, arrow.position, dirPos);
        }
    }

    /// <summary>
    /// Arrows of units that died or became one-shot are parked, returned to the pool and marked -1
    /// so every later pass skips them; the others get a fresh delay, duration and target from their
    /// unit's current position.
    /// </summary>
    void _ResetAndReleaseUnUsedArrows()
    {
        for (int i = 0; i < m_Arrows.Count; i++)
        {
            ArrowDef arrow = m_Arrows[i];
            if (arrow.arrowID == -1)
            {
                continue;
            }

            if (m_unitGroup.m_units[arrow.unitIndex].m_isDead || m_unitGroup.m_units[arrow.unitIndex].m_oneShot)
            {
                m_kArrowPool.UpdateArrowAvatar(arrow.arrowID, new Vector3(0, -20.0f, 0.0f), Vector3.zero);
                m_kArrowPool.ReleaseArrow(arrow.arrowID);
                arrow.arrowID = -1;
            }
            else
            {
                _SetArrowPos(arrow, m_unitGroup.m_units[arrow.unitIndex].m_transform.position);
            }
        }
    }
}
