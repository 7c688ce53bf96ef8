/*
 * Plays the battle overlay shown when a card casts a skill, and shows skill descriptions with
 * their weather. Show picks one of two layouts. The Jianghun layout has a reusable remote card,
 * text textures and a voice clip. The normal layout has the card art or a per-card special effect,
 * side-coloured frames and side-specific animations. Each layout ends in a coroutine that times a
 * sound and the reverse animation. The caster's side, read from LogicDllInterface, decides the
 * background sprite, frame colour, clip set and placement of text and effects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UISkillCast : MonoBehaviour
{

	public UITexture m_kCard;
	public GameObject m_kOBJCardPos;
	GameObject m_kCardSpecial;
 	public GameObject m_kNameSmall1;
 	public GameObject m_kNameSmall2;
	public UILabel m_kWarriorName;
	/// <summary>
	/// Clip sets per side, one clip per animated object; _playAnim reads ms_nMaxAnimations entries
	/// from each array.
	/// </summary>
	public AnimationClip[] m_kLeftsideClips = new AnimationClip[ms_nMaxAnimations];
	public AnimationClip[] m_kRightsideClips = new AnimationClip[ms_nMaxAnimations];
	public GameObject[] m_kAnimatedObjs = new GameObject[ms_nMaxAnimations];
	public UITexture[] m_kFrameTexures = new UITexture[4];
	public UISprite m_kSkillBG;
	public UILabel m_kSkillName;
	public UILabel m_kSkillDesc;
	public GameObject m_kWenziRoot;
	public GameObject m_kShensuanFx;
	public GameObject m_kYijiFx;
	public GameObject m_kJianghunRoot;
	public GameObject m_kSkillRoot;
	public GameObject m_kDescRoot;
	public GameObject m_kJianghunDescRoot;
	public GameObject m_kJianghunCardRoot;
	public GameObject m_kJianghunWenziRoot;
	public GameObject m_kJianghunWenzi1;
	public GameObject m_kJianghunWenzi2;
	public GameObject m_kJianghunFx;

	public const int ms_nMaxAnimations = 8;

	bool m_bShowShensuan = false;
	bool m_bShowYiji = false;

	/// <summary>
	/// Path of the special effect attached as m_kFXMain; it lets Show skip reloading when the same
	/// card effect is cast again.
	/// </summary>
	string m_strFXMain = string.Empty;
 
	int m_nSkillID = 0;
	int m_nLastWeatherID = 0;
	
	string[] m_kJianghunType = new string[]{string.Empty, string.Empty, string.Empty, string.Empty, string.Empty};

	GameObject m_kFXMain;
	/// <summary>
	/// Created on the first Jianghun cast and reused afterwards.
	/// </summary>
	UIRemoteCard m_kJianghunCard = null;

	// Use this for initialization
	void Start()
	{
	}

	void Update ()
	{
	}
	
	public void Show(int iCSVID, string strCardTexture, int nSkillID, int nCasterGID, string strCasterName)
	{
		m_kDescRoot.SetActive(false);
		m_kJianghunDescRoot.SetActive(false);
		
		CSVSkill.Item cSkill = CSVSkill.Instance().GetItem(nSkillID);
		if( cSkill != null )
		{
			m_kSkillName.text = cSkill.strName + " - " +  strCasterName;
		}
		
		if( cSkill != null )
		{
			m_kSkillDesc.text = cSkill.strBrife;
		}

		if(LogicDllInterface.GetSide(nCasterGID) == ESide.S_Our)
		{
			m_kSkillBG.spriteName = "skillcast";
		}
		else
		{
			m_kSkillBG.spriteName = "skillcast_opp";
		}
        m_kSkillBG.transform.localScale = new Vector3(1200, 162, 1);
		
		// Index 0 of the skill supplies the text texture; an unknown skill gives an empty path.
		string strSkillDisp = getSkillDisplayTexture(nSkillID, 0, nCasterGID);
		Texture2D tex = ResourceMgr.LoadTexture(strSkillDisp);
		
		bool bJianghun = Singleton<SYSBattleSystem>.Instance().IsJianghunSkill(nSkillID);
		
		if(bJianghun)
		{
			m_kSkillRoot.SetActive(false);
			m_kJianghunRoot.SetActive(true);
			
			// The remote card is attached under m_kJianghunCardRoot once, with its info hidden;
			// later casts only change the card it shows.
			if( m_kJianghunCard == null )
			{
				m_kJianghunCard = UICardFactory.GetUIRemoteCard();
				
				UIManager.AddChild(m_kJianghunCardRoot, m_kJianghunCard.gameObject);
				m_kJianghunCard.SetInfoHideFlag(true);
				m_kJianghunCard.gameObject.SetActive(true);
			}
			
			if(tex != null)
			{
				m_kJianghunWenzi1.renderer.material.mainTexture = tex;
				m_kJianghunWenzi2.renderer.material.mainTexture = tex;
				m_kJianghunWenzi1.SetActive(true);
				m_kJianghunWenzi2.SetActive(true);
			}
			
			// Text goes to x = 217.6 for our side and -217.6 for the opponent, and the card's
			// parent is then placed at the opposite x.
			Vector3 pos = m_kJianghunWenziRoot.transform.localPosition;
			if(LogicDllInterface.GetSide(nCasterGID) == ESide.S_Our)
			{
				pos.x = 217.6f;
			}
			else
			{
				pos.x = -217.6f;
			}
			m_kJianghunWenziRoot.transform.localPosition = pos;
			
			m_kJianghunCard.SetReomoteCard(new Card(iCSVID, 1), null, null, EBigCardDisplayType.DT_Big);
			
			m_kJianghunCardRoot.transform.parent.localPosition = new Vector3(-pos.x, pos.y, pos.z);
			
			CSVCard.Item cnj = CSVCard.Instance().GetItem(iCSVID);
			if(cnj!=null)
			{
				// The voice index takes two slots per style plus one per gender, wrapped once by
				// the clip count: style 3 and gender 2 give 5, which becomes 1 with four clips.
				int jiangHunIdx = (cnj.nStyle-1)*2 + (cnj.nGender-1);
				if( jiangHunIdx >= ResourcePaths.AudioPath.JianghunAudio.Length )
				{
					jiangHunIdx -= ResourcePaths.AudioPath.JianghunAudio.Length;
				}
				AudioPlayer.Instance().Play(AUDIO_TYPE.AT_CARD, ResourcePaths.AudioPath.JianghunAudio[jiangHunIdx], false, 1.0f);
			}
			
			StartCoroutine(WaitToJianghun());
		}
		else
		{
			m_kSkillRoot.SetActive(true);
			m_kJianghunRoot.SetActive(false);
			
			m_kWarriorName.text = strCasterName;

			m_bShowShensuan = false;
			m_bShowYiji = false;
			
			CSVSkill.Item kSkillCast = CSVSkill.Instance().GetItem(nSkillID);
			if(kSkillCast == null)
			{
				return;
			}
			
			// _playAnim reads m_nSkillID to match the Yiji skill.
			m_nSkillID = nSkillID;
			bool bNoFX = false;
			CSVCardSpecial.Item kSpecial = CSVCardSpecial.Instance().GetItem(iCSVID);
			// A card uses a special effect only if CSVCardSpecial has a non-empty effect path for
			// it.
			if(kSpecial == null || kSpecial.strFX == string.Empty)
			{
				// No special FX for this card, hide it and just display the normal gameobject
				bNoFX = true;
			}
			else
			{
				// There is a special fx for this card, check if this special fx is already loaded
				if(m_strFXMain != kSpecial.strFX)
				{
					// This special fx has not been loaded
					
					GameObject kFX;
					// check if this special fx can be loaded
					kFX = ResourceMgr.LoadResources(kSpecial.strFX);
					// A successful load replaces the previous effect. The new one is parented
					// under the card position at scale 2.4 and offset -30 in x, and the plain card
					// texture is hidden.
					if(null != kFX)
					{
						// destroy old FX first
						if(m_kFXMain != null)
						{
							Destroy(m_kFXMain);
							m_kFXMain = null;
						}
						
						//add the FX to the card
						kFX.gameObject.transform.parent = m_kOBJCardPos.gameObject.transform;
						kFX.gameObject.transform.localScale = new Vector3(2.4f, 2.4f, 1);
						kFX.gameObject.transform.localPosition = new Vector3(-30, 0, 1);
 						
 						m_kFXMain = kFX;
 						m_kCard.gameObject.SetActive(false);
					}
					else
					{
						bNoFX = true;
					}
					
					// The path is recorded even when loading fails, but the bNoFX branch then
					// resets it to empty, so the effect is tried again on the next cast.
					m_strFXMain = kSpecial.strFX;
				}
			}
			
			// Without an effect, the old one is destroyed and the plain card texture is loaded and
			// shown. When the requested effect matches the loaded one, neither branch runs and the
			// existing effect stays.
			if(bNoFX)
			{
				// hide the old FX
				if(m_kFXMain != null)
				{
					Destroy(m_kFXMain);
					m_kFXMain = null;
				}
				m_strFXMain = string.Empty;
				// show normal card
				RenderUtility.LoadUITexture(m_kCard, strCardTexture, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED,"who");
				m_kCard.gameObject.SetActive(true);
			}
			
			//load skillname
			if (tex != null) 
			{
 				// Both small name objects share the same skill text texture.
 				m_kNameSmall1.renderer.material.mainTexture = tex;
				m_kNameSmall2.renderer.material.mainTexture = tex;
				m_kNameSmall1.SetActive(true);
				m_kNameSmall2.SetActive(true);
			}
			else
			{
				Debug.LogError("cant find skillDisplayType texture : " + strSkillDisp);
			}
			
			m_kShensuanFx.SetActive(false);
			m_kYijiFx.SetActive(false);

			// Frames and clips are set before the particle emitters start and the forward
			// animation plays in _playAnim; the coroutine then schedules the reverse.
			_setFrameTextures(nCasterGID);
			_playAnim(nCasterGID);
			ResourceMgr.StartParticleEmitters(gameObject);
			AudioPlayer.Instance().Play(AUDIO_TYPE.AT_CARD, "battlefield/skill/UISkillCardAppear", false, 1.0f);
			
			StartCoroutine(WaitToPlay());
		}
	}
	
	void _setFrameTextures(int nCasterGID)
	{
		// Opponent casts use blue frames and our casts use red ones; for example, frame 2 for our
		// side loads UI/SkillCast/J_02_red.
		string sideSuffix = ( LogicDllInterface.GetSide( nCasterGID) != ESide.S_Our ) ? "_blue" : "_red";
		for(int i = 0; i < 4; i++)
		{
 			RenderUtility.LoadUITexture(m_kFrameTexures[i], "UI/SkillCast/J_0" + (i+1) + sideSuffix, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT);
		}
	}
	
	void _playAnim(int nCasterGID)
	{
		// check weather shensuan or yiji
		ESide eSse = LogicDllInterface.GetSide(nCasterGID);
		Warrior warrior = Game.Instance().GetBattlefield().GetWarriors().GetWarriorByGlobalID(nCasterGID);
		
		// search for shensuan
		CSVPassiveSkill.Item shensuanItem = Singleton<SYSBattleSystem>.Instance().GetCardPassiveItemByCSVID(warrior.GetSide(), warrior.GetCSVID(), EPassiveSkill.ES_ShenSuan);
		if(shensuanItem != null)
		{
			// this is shensuan card
			m_bShowShensuan = true;
		}
		
		CSVPassiveSkill.Item yijiItem = Singleton<SYSBattleSystem>.Instance().GetCardPassiveItemByCSVID(warrior.GetSide(), warrior.GetCSVID(), EPassiveSkill.ES_Yiji);
		if(yijiItem != null)
		{
			// this is yiji card, now check if the skill is the yiji skill
			string[] split = yijiItem.strParams.Split('|');
			// The first '|'-separated parameter is integer-divided by 1000 and compared with the
			// current skill id: 12003 gives 12 and matches skill 12.
			if(System.Convert.ToInt32(split[0]) / 1000 == m_nSkillID)
			{
				// this is the yiji skill that triggered, play yiji fx
				m_bShowYiji = true;
			}
		}
		
		// Our side uses the left clips and the opponent the right ones, one per animated object.
		AnimationClip[] anims = eSse == ESide.S_Our ? m_kLeftsideClips : m_kRightsideClips;
		for(int i = 0; i < ms_nMaxAnimations; i++)
		{
			m_kAnimatedObjs[i].animation.clip = anims[i];
		}
		
		// For our side, the text goes to x = 217.6 and both passive effects to -250; for the
		// opponent, the signs flip.
		Vector3 pos = m_kWenziRoot.transform.localPosition;
		if(LogicDllInterface.GetSide(nCasterGID) == ESide.S_Our)
		{
			pos.x = 217.6f;
		}
		else
		{
			pos.x = -217.6f;
		}
		m_kWenziRoot.transform.localPosition = pos;
		
		pos = m_kShensuanFx.transform.localPosition;
		if(LogicDllInterface.GetSide(nCasterGID) == ESide.S_Our)
		{
			pos.x = -250f;
		}
		else
		{
			pos.x = 250f;
		}
		m_kShensuanFx.transform.localPosition = pos;
		
		pos = m_kYijiFx.transform.localPosition;
		if(LogicDllInterface.GetSide(nCasterGID) == ESide.S_Our)
		{
			pos.x = -250f;
		}
		else
		{
			pos.x = 250f;
		}
		m_kYijiFx.transform.localPosition = pos;
		
		ResourceMgr.ReplayAnimatioinForwards(gameObject, 1f);
	}
	
	string getSkillDisplayTexture(int nSkillID, int nSkillIndex, int nCasterGID)
	{
		string strName = string.Empty;
		SYSBattleSystem.SkillItem kItem = Singleton<SYSBattleSystem>.Instance().GetSkill(nSkillID, nSkillIndex);
		if(kItem == null)
		{
			Debug.LogError("SkillCast cant find:" + nSkillID + " " + nSkillIndex);
			return string.Empty;
		}
		
		string strPath = "UI/SkillText/";
		// Display types 1 to 16 each name a texture under UI/SkillText/; any other type returns
		// the bare folder path.
		switch(kItem.nDisplayType)
		{
		case 1:
	     	strName = "QiangHua_Tex";
			break;
		case 2:
	     	strName = "RuoHua_Tex";
			break;
		case 3:
	     	strName = "ZhiLiao_Tex";
			break;
		case 4:
	     	strName = "HuoJi_Tex";
			break;
		case 5:
	     	strName = "LuoLei_Tex";
			break;
		case 6:
	     	strName = "HaoLing_Tex";
			break;
		case 7:
	     	strName = "WuShuang_Tex";
			break;
		case 8:
	     	strName = "DuZhen_Tex";
			break;
		case 9:
	     	strName = "JuYan_Tex";
			break;
		case 10:
	     	strName = "FengZhen_Tex";
			break;
		case 11:
	     	strName = "XuanBing_Tex";
			break;
		case 12:
	     	strName = "BingJiang_Tex";
			break;
		case 13:
	     	strName = "YuanJunJi_Tex";
			break;
		case 14:
	     	strName = "TianBian_Tex";
			break;
		case 15:
	     	strName = "QiBing_Tex";
			break;
		case 16:
	     	strName = "JiangHun_Tex";
			break;
		}
		
		return strPath+strName;
	}
	
	public void ShowSkillDesc(bool bShow,int skill_id)
	{
		m_kSkillRoot.SetActive(false);
		m_kJianghunRoot.SetActive(false);
		
		m_kDescRoot.SetActive(bShow);
		
		CSVSkill.Item skill = CSVSkill.Instance().GetItem(skill_id);
		
		if(skill == null)
		{
			return;
		}
		
		int weatherid = 0;
		
		// A nonzero main weather id takes priority; otherwise the sub weather id is used, which
		// may itself be 0.
		if(skill.nWeatherID != 0)
		{
			weatherid = skill.nWeatherID;
		}
		else
		{
			weatherid = skill.nSubWeatherID;
		}
		
		CSVBattleWeather.Item vWeather = CSVBattleWeather.Instance().GetItem(weatherid);
		
		// With no weather row, the remembered id is cleared and nothing plays.
		if(vWeather==null&&m_nLastWeatherID!=0)//clear lasted id
		{
			m_nLastWeatherID = 0;
		}
		else if(vWeather!=null)
		{			
			string sound = string.Empty;
			
			// The first audio entry with the same weather type and level supplies the sound; if
			// none matches, an empty sound name goes to WeatherMgr.Play.
			foreach(KeyValuePair<int,CSVWeatherAudio.Item> kWeatherAudioItem in CSVWeatherAudio.Instance().m_kItems)
			{
				CSVWeatherAudio.Item item = kWeatherAudioItem.Value;
				
				if(item.nType == vWeather.nType && item.nLevel == vWeather.nLevel)
				{
					sound = item.strAudio;

					break;
				}
			}
			
			Game.Instance().GetBattlefield().WeatherMgr.Play((WeatherManager.WeatherType)vWeather.nType, sound );
			
			m_nLastWeatherID = weatherid;
		}
	}
	
	/// <summary>
	/// Yiji takes precedence, so a card with both passives shows only the Yiji effect. The type
	/// sound plays after 1 s. After another 1.25 s the small names hide, and the whole overlay
	/// plays its animation backwards over 1.5 s.
	/// </summary>
	IEnumerator WaitToPlay()
	{
		// check shensuan or yiji
		if(m_bShowYiji == true)
		{
			m_kYijiFx.SetActive(true);
		}
		else if(m_bShowShensuan == true)
		{
			m_kShensuanFx.SetActive(true);
		}
		
		// play skill name FX
		yield return new WaitForSeconds(1f);
		AudioPlayer.Instance().Play(AUDIO_TYPE.AT_CARD, "battlefield/skill/UISkillTypeAppear", false, 1.0f);
		
		yield return new WaitForSeconds(1.25f);
		// play the animation to disappear
		m_kNameSmall1.SetActive(false);
		m_kNameSmall2.SetActive(false);
		ResourceMgr.ReplayAnimatioinBackwards(gameObject, 1.5f,false);
	}
	
	/// <summary>
	/// In the Jianghun layout, the effect and sound start after 0.25 s. After another 1.25 s, only
	/// the card root's animation is reversed, over 1.5 s.
	/// </summary>
	IEnumerator WaitToJianghun()
	{
		yield return new WaitForSeconds(0.25f);
		
		m_kJianghunFx.SetActive(true);
		AudioPlayer.Instance().Play(AUDIO_TYPE.AT_CARD, "battlefield/skill/UISkillTypeAppear", false, 1.0f);
		
		yield return new WaitForSeconds(1.25f);
		// play the animation to disappear
		m_kNameSmall1.SetActive(false);
		m_kNameSmall2.SetActive(false);
		ResourceMgr.ReplayAnimatioinBackwards(m_kJianghunCardRoot, 1.5f,false);
	}
}
