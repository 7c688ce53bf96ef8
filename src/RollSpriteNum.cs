/*
 * Animates a fixed row of digit sprites rolling to a new number. SetData saves each sprite's rest
 * position, left-pads the text with zeros to the sprite count and hides the padding sprites. For
 * the first half of m_kDuration, Update moves every digit up along the curve. At the midpoint it
 * swaps in the new sprite names and brings the digits back from below, then snaps them to rest and
 * clears m_strContent.
 */
using UnityEngine;

public class RollSpriteNum : MonoBehaviour 
{
	public UISprite[]	m_kSpriteNum;
	public float		m_kNumScaleY;
	public AnimationCurve m_AnimCurve;
	public float		m_kDuration = 0.5f;
	
	private int			m_iNumCount;
	private float		fTimer = 0f;
	private int			m_kNumDistance;
	private int			m_iOffset;
	private Vector3[]	m_kNumPos;
	private string      m_strContent;
	private bool		bSetSpriteNum = true;
	private string		m_strPreNum = null;
	private float		fDelta;
		
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( m_strContent == null )
		{
			return;
		}
		
		fTimer += Time.deltaTime;
		
		if( fTimer < m_kDuration)
		{
			float fVal		= fTimer / m_kDuration;
			
			for(int nIndex = 0; nIndex < m_iNumCount; nIndex ++)
			{		
				if( fVal < 0.5f )
				{
					// The curve output is scaled by twice m_kNumScaleY, so a curve value of 0.5
					// lifts a digit by exactly m_kNumScaleY.
					fDelta	= m_AnimCurve.Evaluate(fVal) * m_kNumScaleY * 2;
					
					m_kSpriteNum[nIndex].transform.localPosition = m_kNumPos[nIndex] + new Vector3( 0, fDelta, 0);
				}
				else
				{
					
					// bSetSpriteNum makes the name swap happen once, on the first frame past the
					// midpoint.
					if( bSetSpriteNum == true )
					{
						 SetSpriteNum();
					}
					
					fDelta	= m_AnimCurve.Evaluate(fVal - 0.5f) * m_kNumScaleY * 2;
					
					// The second half starts m_kNumScaleY below rest and rises by the curve value
					// at fVal-0.5, so a curve that reaches 0.5 lands the digit on rest.
					m_kSpriteNum[nIndex].transform.localPosition = m_kNumPos[nIndex] + new Vector3(0, -m_kNumScaleY + fDelta, 0);
				}
			}
		}
	    else
		{			
			for(int nIndex = 0; nIndex < m_iNumCount; nIndex ++)
			{	
			   	m_kSpriteNum[nIndex].transform.localPosition = m_kNumPos[nIndex];
			}
			
			fTimer = 0;	
			m_strContent = null;
		}
	}

	void SetSpriteNum()
	{
		for(int i = 0; i < m_iNumCount; i ++)
		{
			// Each sprite name is "A" plus one character of the padded string, so every character
			// needs a matching sprite.
			m_kSpriteNum[i].spriteName = "A" + m_strContent.Substring(i, 1);
				
			// Padding positions below m_iOffset stay hidden; only the real digits are shown again.
			if( i >= m_iOffset )
			{
				m_kSpriteNum[i].gameObject.SetActive(true);
			}
		}	
		bSetSpriteNum = false;
	}

	//压进文字
	public void SetData(string strContent)
	{
		// Passing the same string again is ignored, so it never restarts a roll.
		if( m_strPreNum == strContent)
		{
			return;
		}
		
		m_strPreNum = strContent;
		bSetSpriteNum = true;
		m_iNumCount = m_kSpriteNum.Length;
		if( m_strContent == null )
			m_kNumPos = new Vector3[m_iNumCount];
		
		//保存该位置
		for(int i = 0; i < m_iNumCount; i ++)
		{ 
			// Rest positions are saved only when no roll is in progress; a call in the middle of a
			// roll keeps the positions already saved.
			if( m_strContent == null )
				m_kNumPos[i] = m_kSpriteNum[i].transform.localPosition;
		}	
		
		m_strContent = strContent;
		//补0
		m_iOffset = m_iNumCount - strContent.Length;
		
		for(int j = 0; j < m_iOffset; j ++)
		{
			m_strContent = "0" + m_strContent;
			m_kSpriteNum[j].gameObject.SetActive(false);
		}
	}
}
