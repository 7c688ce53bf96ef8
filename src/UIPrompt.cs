/*
 * Shows a small badge: a number, an exclamation mark, a question sprite, or just the background
 * dot. The number sprite is found on first use as the first child UISprite that is not the
 * background, and each setter picks its sprite name and shows or hides the badge.
 */
using UnityEngine;

public class UIPrompt : MonoBehaviour {
	/// <summary>
	/// The largest number the badge can show; larger counts are clamped to it.
	/// </summary>
	private const int Max_Count = 9;
	
	public UISprite m_kSpriteBg;
	public UISprite m_kSprNum;

	/// <summary>
	/// 设置未读消息数
	/// </summary>
	/// <param name="num">未读消息数</param>
	public void SetData(int num)
	{
		InitSprite ();
		
		// A count of 0 hides the badge. Counts above Max_Count show the cap, so 15 is drawn as
		// "n9".
		if(num == 0)
		{
			this.gameObject.SetActive(false);
			m_kSprNum.gameObject.SetActive(false);
		}
		else if(num <= Max_Count)
		{
			this.gameObject.SetActive(true);
			
			if(m_kSprNum == null)
			{
				return;
			}
			m_kSprNum.spriteName = "n" + num;

			m_kSprNum.gameObject.SetActive(true);
		}
		else
		{
			this.gameObject.SetActive(true);

			if(m_kSprNum == null)
			{
				return;
			}

			m_kSprNum.spriteName = "n" + Max_Count;
			
			m_kSprNum.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// 设置感叹号
	/// </summary>

	public void SetData(string sPrompt)
	{
		InitSprite ();

		// Only "!" and the empty string are handled; any other string leaves the badge as it was.
		if(sPrompt.Equals("!"))
		{
			SetData(true);
		}
		else if(sPrompt.Equals(string.Empty))
		{
			SetData(false);
		}
	}

	public void SetData(bool bFlag)
	{
		InitSprite ();

		if(bFlag == true)
		{
			if(m_kSprNum == null)
			{
				return;
			}
			this.gameObject.SetActive(true);

			m_kSprNum.spriteName = "n!";

			m_kSprNum.gameObject.SetActive(true);
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Hides the number sprite and enlarges the background to 22×22, so only a plain dot shows.
	/// </summary>
	public void SetDataSmall(bool bFlag)
	{
		InitSprite();
		if(bFlag == true)
		{
			if(m_kSprNum == null)
			{
				return;
			}
			this.gameObject.SetActive(true);
			
			m_kSprNum.gameObject.SetActive(false);
			
			m_kSpriteBg.transform.localScale = new Vector3(22f,22f,1f);
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}

	public void SetDataAsk(bool bFlag)
	{
		InitSprite();
		if(bFlag == true)
		{
			if(m_kSprNum == null)
			{
				return;
			}
			this.gameObject.SetActive(true);
			
			m_kSprNum.spriteName = "Ask";

			m_kSprNum.gameObject.SetActive(true);

			// Resizes the sprite to its source pixel size, since the "Ask" image need not match
			// the size of the digit sprites.
			m_kSprNum.MakePixelPerfect();
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}

	private void InitSprite()
	{
		if(m_kSprNum == null)
		{
			UISprite [] arrSprite = this.gameObject.GetComponentsInChildren<UISprite>(true);
			if(arrSprite == null)
			{
				return;
			}
			for(int i = 0 ; i < arrSprite.Length; ++i)
			{
				if(arrSprite[i] != m_kSpriteBg)
				{
					m_kSprNum = arrSprite[i];
					break;
				}
			}
		}
	}
}
