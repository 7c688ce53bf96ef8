/*
 * Draws a card portrait: quality border, card picture, corner icon for special or uncommon cards,
 * light-level effect, killed marker, ranking effect and grey tint. Callers such as
 * UIPortraitByGuid and UIPortraitById set the border, picture and light level on it in turn.
 * SetTexture stores the card id that SetKilled reads later, so it must run first. Every frame, a
 * set of particle systems is resized from the sizes saved in Awake to follow the portrait's world
 * scale.
 */
using UnityEngine;

public class UIPortrait : MonoBehaviour {
    //武将品质框
    public UITexture m_kOutline;
    //武将是否死亡
    public UISprite m_kKilled;
    public UITexture m_kPortrait;

    const float EffectSize = 8.0f;
    public GameObject m_kOutlineEffect;
    public ParticleSystem m_kEffect;
	public GameObject m_kLightEffectRoot;
	public GameObject[] m_arrLightEffect;
	private int m_iCardID;

	public ParticleSystem[] m_arrScaleEffect;
	/// <summary>
	/// Filled in Awake with one entry per m_arrScaleEffect element, in the same order;
	/// recalcEffectScale relies on both arrays having the same length.
	/// </summary>
	public float[] m_arrScaleEffectOriStartSize;

	public GameObject m_kTopRankingFx;

	public UITexture m_kTexSpIcon;

	void Awake(){
		m_arrScaleEffectOriStartSize = new float[m_arrScaleEffect.Length];
		for(int i = 0 ; i < m_arrScaleEffect.Length ; ++i){
			m_arrScaleEffectOriStartSize[i] = m_arrScaleEffect[i].startSize;
		}
		recalcEffectScale();
	}

	void Update(){
		recalcEffectScale ();
	}

	/// <summary>
	/// Scales each particle's start size by the portrait's world X scale. For example, a saved size
	/// of 2 at lossyScale 0.5 gives 1. The saved original is always the base, so repeated calls
	/// never compound.
	/// </summary>
	void recalcEffectScale(){
		for (int i = 0; i < m_arrScaleEffect.Length; ++i) {
			m_arrScaleEffect[i].startSize = transform.lossyScale.x * m_arrScaleEffectOriStartSize[i];
		}
	}

    /// <summary>
    /// Only qualities 1 to 5 load a border; any other value leaves the current border texture as it
    /// is. A null outline makes the call a no-op.
    /// </summary>
    public void SetOutline(int nQuality)
    {
        if (m_kOutline == null) return;

        switch (nQuality)
        {
            case 1:
                RenderUtility.LoadUITexture(m_kOutline, "Common/ResouceIcon/Border/icon_cardborder1_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                break;
            case 2:
                RenderUtility.LoadUITexture(m_kOutline, "Common/ResouceIcon/Border/icon_cardborder2_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                break;
            case 3:
                RenderUtility.LoadUITexture(m_kOutline, "Common/ResouceIcon/Border/icon_cardborder3_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                break;
            case 4:
                RenderUtility.LoadUITexture(m_kOutline, "Common/ResouceIcon/Border/icon_cardborder4_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                break;
            case 5:
                RenderUtility.LoadUITexture(m_kOutline, "Common/ResouceIcon/Border/icon_cardborder5_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
                break;
        }

    }

    /// <summary>
    /// The stored id is what SetKilled later looks up, and the killed marker is cleared each time a
    /// new card is shown. If no portrait path is found, only an error is logged and the previous
    /// picture stays.
    /// </summary>
    public void SetTexture(int nCardId)
    {
		this.m_iCardID = nCardId;
		m_kKilled.gameObject.SetActive (false);
		string pathIcon = CSVUtility.GetWarriorBitIconPortrait(nCardId);
		
		if (pathIcon != "none") {
			m_kPortrait.material = RenderUtility.CreateMaterial(RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
			RenderUtility.LoadUITexture(m_kPortrait, pathIcon , RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED,"UITexture/card_list/who");
		} else {
			Debug.LogError("Can not find card id: " + nCardId);
		}

		//send special icon
		CSVCardSpecial.Item specialItem = CSVCardSpecial.Instance ().GetItem (nCardId);
		if (specialItem != null) {
			m_kTexSpIcon.gameObject.SetActive(true);
			RenderUtility.LoadUITexture(m_kTexSpIcon, "UI/BigCard/Icon_CardSpeical_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
		} else {
			m_kTexSpIcon.gameObject.SetActive(false);
		}

		// The uncommon checks run after the special-card check and load into the same texture, so
		// an nUncommon of 2 or 3 replaces the special icon. If neither check matches, the
		// special-card result stays.
		CSVCard.Item cardItem = CSVCard.Instance().GetItem(nCardId);
		if(cardItem != null)
		{
			if(cardItem.nUncommon == 2)
			{
				m_kTexSpIcon.gameObject.SetActive(true);
				RenderUtility.LoadUITexture(m_kTexSpIcon, "Common/ResouceIcon/Small/icon_small_juexing_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
			}
			if(cardItem.nUncommon == 3)
			{
				m_kTexSpIcon.gameObject.SetActive(true);
				RenderUtility.LoadUITexture(m_kTexSpIcon, "Common/ResouceIcon/Small/icon_small_duotian_Tex", RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
			}
		}
		
    }






    /// <summary>
    /// A fresh material is created before loading, and the corner icon and ranking effect are
    /// hidden. Placeholder and fake cards therefore carry no badges from an earlier card.
    /// </summary>
    public void SetDefaultTexture()
    {
        m_kPortrait.material = RenderUtility.CreateMaterial (RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        RenderUtility.LoadDefaultTexture(m_kPortrait,RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, "UITexture/card_list/who");
		this.HideAllIcon (false);
    }

    public void SetFakeCard(string strPath)
    {
        m_kPortrait.material = RenderUtility.CreateMaterial (RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        RenderUtility.LoadUITexture(m_kPortrait,strPath, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED,"UITexture/card_list/who");
		this.HideAllIcon (false);
    }

    //增加一个隐藏所有角标的接口
	void HideAllIcon(bool flag)
	{
		m_kTexSpIcon.gameObject.SetActive (flag);
		m_kTopRankingFx.SetActive (flag);
	}


    /// <summary>
    /// Does nothing when the stored card id has no CSVCard row, for example when SetTexture has not
    /// run and the id is still 0.
    /// </summary>
    public void SetKilled(bool bFlag)
    {
        CSVCard.Item card = CSVCard.Instance().GetItem(m_iCardID);
        if (card == null)
            return;

        if (bFlag)
        {
            m_kKilled.gameObject.SetActive(true);
        }
        else
        {
            m_kKilled.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The particle size is worked out once from the current world scale: 8 × lossyScale.x, so a
    /// scale of 0.5 gives 4. Unlike m_arrScaleEffect, it is not updated each frame.
    /// </summary>
    public void SetOutlineEffect(bool bActive)
    {
        float scale = gameObject.transform.lossyScale.x;
        m_kEffect.startSize = scale * EffectSize;
        m_kOutlineEffect.SetActive(bActive);
    }

	/// <summary>
	/// Light levels are 1-based indexes into m_arrLightEffect. With three effects, level 2 turns on
	/// index 1 only. Level 0, or any value above the array length, hides the whole root. If the
	/// root or the array is null, nothing changes.
	/// </summary>
	public void SetLightLevel(int nLightLevel)
	{
		if (m_kLightEffectRoot != null && m_arrLightEffect != null) 
		{
			if(nLightLevel >= 1 && nLightLevel <= m_arrLightEffect.Length)
			{
				m_kLightEffectRoot.SetActive(true);
				for(int i = 0; i < m_arrLightEffect.Length; ++i)
				{
					m_arrLightEffect[i].SetActive(i == nLightLevel - 1);
				}
			}
			else
			{
				m_kLightEffectRoot.SetActive(false);
			}
		}
	}

	public void SetTopListFx(bool bFlag){
		this.m_kTopRankingFx.transform.localScale = new Vector3 (1, 1, 1);
		this.m_kTopRankingFx.SetActive (bFlag);
	}

	/// <summary>
	/// Also reaches inactive children. In grey mode the portrait is a little darker than the other
	/// textures, and sprites are made partly transparent. Clearing grey sets every texture and
	/// sprite back to opaque white, so any other tint set on them is lost.
	/// </summary>
	public void SetGray(bool bFlag){
		if (bFlag) {
			UITexture[] arrTexture = this.gameObject.GetComponentsInChildren<UITexture>(true);
			for(int i = 0 ; i < arrTexture.Length; ++i){
				if(arrTexture[i] == this.m_kPortrait){
					arrTexture[i].color = new Color(0.65f , 0.65f , 0.65f , 1f);
				}
				else{
					arrTexture[i].color = new Color(0.7f , 0.7f , 0.7f , 1f);
				}
			}
			UISprite[] arrSprite = this.gameObject.GetComponentsInChildren<UISprite>(true);
			for(int i = 0 ; i < arrSprite.Length ; ++i){
				arrSprite[i].color = new Color(0.85f , 0.85f , 0.85f , 0.8f);
			}
		}
		else {
			UITexture[] arrTexture = this.gameObject.GetComponentsInChildren<UITexture>(true);
			for(int i = 0 ; i < arrTexture.Length; ++i){
				arrTexture[i].color = new Color(1f , 1f , 1f , 1f);
			}
			UISprite[] arrSprite = this.gameObject.GetComponentsInChildren<UISprite>(true);
			for(int i = 0 ; i < arrSprite.Length ; ++i){
				arrSprite[i].color = new Color(1f , 1f , 1f , 1f);
			}
		}
	}
}
