/*
 * Moves its object from m_start toward m_dst over m_duration seconds, adding per-axis curve
 * offsets to the straight line, then calls m_kOnArrived once the elapsed time passes the duration.
 * Each enable restarts the run from time zero. Pause and Resume stop and restart motion without
 * resetting the elapsed time.
 */
using UnityEngine;

public class CurveAnimAffector : MonoBehaviour
{
	public AnimationCurve m_xCurve;
	public AnimationCurve m_yCurve;
	public AnimationCurve m_zCurve;

    public float m_xCurveScale = 20;
    public float m_yCurveScale = 25;
    public float m_zCurveScale = 20;

	public float m_duration;
	private float m_movingTime;

	public Vector3 m_start;
	public Vector3 m_dst;

	private float m_xBeforeValue;
	private float m_yBeforeValue;
	private float m_zBeforeValue;

	private bool m_Move;

	public delegate void OnArrived();
	public OnArrived m_kOnArrived;

	void Update()
	{
		// With a duration of zero or less the object never moves and the arrival callback never
		// fires.
		if( m_Move && m_duration > 0f )
		{
			m_movingTime += Time.deltaTime;

			// The arrival check runs before the position update, so the object rests at the last
			// evaluated position rather than snapping exactly to m_dst.
			if( m_movingTime > m_duration )
			{
				m_Move = false;
                if ( m_kOnArrived != null )
                {
                    m_kOnArrived();
                }
				return;
			}

			// Example: with start (0,0,0), dst (10,0,0) and duration 2, at 1 second the lerp gives
			// (5,0,0). If the y curve returns 0.4 at 0.5, then 0.4*25 lifts the result to
			// (5,10,0).
			Vector3 pos = Vector3.Lerp( m_start, m_dst, m_movingTime / m_duration );

			transform.position = pos;
			transform.position = _Evaluate( transform.position, m_movingTime / m_duration );
		}
	}

	void OnEnable()
	{
		m_Move = true;
		m_movingTime = 0f;
	}

	/// <summary>
	/// A null curve adds no offset on its axis, and each curve is sampled at the normalized time
	/// from 0 to 1.
	/// </summary>
	private Vector3 _Evaluate( Vector3 pos, float time )
	{
		Vector3 _rslt = pos;
		if( m_xCurve != null )
		{
			float value = m_xCurve.Evaluate( time );
			_rslt.x += value * m_xCurveScale;
			m_xBeforeValue = value;
		}

		if( m_yCurve != null )
		{
			float value = m_yCurve.Evaluate( time );
			_rslt.y += value * m_yCurveScale;
			m_yBeforeValue = value;
		}

		if( m_zCurve != null )
		{
			float value = m_zCurve.Evaluate( time );
			_rslt.z += value * m_zCurveScale;
			m_zBeforeValue = value;
		}

		return _rslt;
	}

	/// <summary>
	/// Changing m_dst mid-flight takes effect at the next frame's lerp.
	/// </summary>
	public void SetDest( Vector3 pos )
	{
		m_dst = pos;
	}

	public void Pause()
	{
		m_Move = false;
	}

	public void Resume()
	{
		m_Move = true;
	}
}
