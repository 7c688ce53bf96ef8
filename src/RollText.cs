/*
 * Scrolls a list of strings through one label inside a clipped panel, one entry every m_kTime
 * seconds, moving the label up along the curve during each period. Start computes the starting
 * point just below the clip area and the distance to travel. SetData supplies the list and color
 * and restarts the timer, and Showing reports whether a list is still playing.
 */
using System.Collections.Generic;
using UnityEngine;

public class RollText : MonoBehaviour 
{
	public UILabel m_kLabel;
	public float m_kTime;
	public AnimationCurve m_Curve;	
	
	private float		timer	= 0;
	private List<string>mContents = new List<string>();
	
	private float		m_kLabelDistance;
	private Vector3		m_kLabPos	= Vector3.zero;

	// Use this for initialization
	void Start () 
	{
		float fPositionIY	= 0f;
		Vector3 scl			= m_kLabel.transform.localScale;
		// Half the label height plus half the clip height. With scale 20 and clip 100 the label
		// starts at -60 and travels 120.
		fPositionIY			= scl.y / 2 + transform.GetComponent<UIPanel>().clipRange.w / 2;
		m_kLabPos			= new Vector3(m_kLabel.transform.localPosition.x, -fPositionIY, m_kLabel.transform.localPosition.z);
		m_kLabelDistance	= fPositionIY * 2;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( mContents == null )
		{
			return;
		}
		
		timer += Time.deltaTime;
		if(timer < m_kTime * mContents.Count)
		{
			float fVal		= timer / m_kTime;
			
			// The fractional part of the elapsed periods selects the curve point, and the integer
			// part selects the entry. With timer 2.5 and m_kTime 1, entry 2 is shown at curve 0.5.
			float fPos		= (fVal - (int)fVal );
			float fDelta	= m_Curve.Evaluate(fPos) * m_kLabelDistance;
			
			m_kLabel.transform.localPosition = m_kLabPos + new Vector3(0, fDelta, 0);
			
			m_kLabel.text = mContents[(int)fVal];
		}
	    else
		{	
			// Clearing the list stops updates and makes Showing return false; the label keeps its
			// last text and position.
			mContents = null;
		}
	}
	
	public bool Showing()
	{
		return mContents != null;
	}
	
	public void SetData( List<string> data, Color color )
	{
		m_kLabel.color = color;
		mContents = data;
		timer = 0;
	}
}
