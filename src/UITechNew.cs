/*
 * Drives a tech screen where the player spends tech power to upgrade per-troop tech items and
 * promote soldier tiers for three troop types. Awake parents a shared title bar under the anchor,
 * and Start either defers button wiring until guide 1 finishes or wires it at once. Update polls
 * PlayerData dirty flags and redraws the open tech or soldier popup and the tech power labels when
 * the data changes. Entry methods store the current troop type (and tech index) before opening a
 * popup, and the confirm handlers check tech power before sending requests through TechSystem.
 * Background music is swapped while the screen is enabled, and LateUpdate highlights the bottom
 * icon nearest the drag panel's position.
 */
using UnityEngine;

public class UITechNew : MonoBehaviour {

		#region I贸初始化，常量

		/// <summary>
		/// NGUI color tag put in front of label text; whatever follows it in the same label is
		/// drawn in that color.
		/// </summary>
		const string fontColor = "[03A51b]";
		
		#endregion

		/// <summary>
		/// Last seen dirty flags from PlayerData; Update compares them each frame and refreshes
		/// only on a change.
		/// </summary>
		int m_nTechDirtyFlag;
		int m_nAssetsDirtyFlag;
				
		/// <summary>
		/// Three stat rows filled in order by refTechUI; rows beyond the number of non-zero stats
		/// are left empty.
		/// </summary>
		public UILabel[] m_arrValueLabel = new UILabel[3];
   	static float TexScale = 0.8f;
		
		EMiliType m_eCurMiliType;
		/// <summary>
		/// Position of the tech item inside the troop's itemsLevel array, set by OnEnterTechUpgrade
		/// and read by refTechUI and onTechConfirm.
		/// </summary>
		int m_nCurLevelUpTechIndex;
				
		public GameObject m_kOverviewPanel;
		public GameObject m_kDetailPanel;
		public GameObject m_kAddTechPower;
		public GameObject m_kCleanTechPowerMoney;
		public GameObject m_kCleanTechPowerCardSoul;

		/// <summary>
		/// Every label in this array shows the same current tech power value, written by refStar.
		/// </summary>
		public UILabel[] m_kCurStar;
		public GameObject m_mainPanelRetBtn;
		
		public GameObject m_techPanel;
		public UISprite m_techImage;
		public UILabel m_techName;
		public UILabel m_upgDesc;
		public UILabel m_techDesc;
		public GameObject m_techConfirm;
        public UILabel m_kNeedStar;
        public UISprite m_kHammerSpr;
		public UILabel m_techNeedStar;
		public GameObject m_techCancel;
		public UILabel m_levelUp;
		
		public GameObject m_soldierPanel;
		public GameObject m_soldierConfirm;
		public GameObject m_soldierCancel;
		public UILabel m_nextSoldierName;
		public UILabel m_upgradeDesc;
		public UILabel m_soldierNeedStar;
		public UILabel m_strNextSldDesc;

		/// <summary>
		/// These arrays are indexed by troop slot and looped up to SOLDIER_COUNT, so the inspector
		/// must fill that many entries.
		/// </summary>
		public UITexture[] m_nextSoldierImg= new UITexture[SoldierTechDef.SOLDIER_COUNT];
		public UILabel[] m_soldierBonus = new UILabel[SoldierTechDef.SOLDIER_COUNT];
		public UITexture[] m_kBottomIcon = new UITexture[SoldierTechDef.SOLDIER_COUNT];

        public GameObject m_kDragPanel;
        public GameObject m_kAnchor;
        private UITitle m_kTitle;
		
		enum PanelType
		{
			PT_MAIN = 1,		
			PT_TECH,
			PT_SOLDIER,
		}
		
		
		/// <summary>
		/// Runs before Start, so the title bar exists and m_kTitle is set before any guide or
		/// listener setup.
		/// </summary>
		void Awake()
		{
			GameObject kTitle = UIManager.GetTitleUI();
			UIManager.AddChild(m_kAnchor, kTitle);
			kTitle.transform.localPosition = new Vector3(0.0f, 285.2761f, -25.0f);
			m_kTitle = kTitle.GetComponent<UITitle>();
		}
		
		// Use this for initialization
		void Start () 
		{
			// -1 makes the first Update see a mismatch with any other stored flag and do an
			// initial refresh.
			m_nTechDirtyFlag = -1;
			m_nAssetsDirtyFlag = -1;
            
            // While guide 1 is unfinished, no button handlers are attached; UIListen runs later
            // from OnGuideFinish instead.
            if (!PlayerData.Instance().IsGuideFinish(1))
            {
                Game.Instance().GetGuide().Show(1, gameObject);
                Game.Instance().GetGuide().m_kFinishGuide += this.OnGuideFinish;

                return;
            }
            UIListen();
		}

       

        /// <summary>
        /// Back from the title bar first returns from the detail panel to the overview, and closes
        /// the whole tech screen only when the overview is already showing.
        /// </summary>
        void OnTitleReturn()
        {
            if (!m_kOverviewPanel.activeSelf)
            {
                OnLeaveDetail();
                return;
            }
            Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_TECH);
        }

        /// <summary>
        /// Snap positions of the drag panel, 930 units apart; entry i matches bottom icon i, and
        /// LateUpdate reads SOLDIER_COUNT entries from it.
        /// </summary>
        static Vector3[] kDragPanelPos = new Vector3[] { new Vector3(930f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(-930f, 0f, 0f) };
        /// <summary>
        /// Picks the snap position nearest the drag panel, e.g. at x = -600 the distances are 1530,
        /// 600 and 330, so icon 2 is drawn full white and the others dimmed to 0.3 grey; nMinPos
        /// stays -1 only if every distance is at least 99999.
        /// </summary>
        void LateUpdate()
        {
            Vector3 kCurPos = m_kDragPanel.transform.localPosition;
            float fMinDist = 99999.0f;
            int nMinPos = -1;
            for (int i = 0; i < SoldierTechDef.SOLDIER_COUNT; i++ )
            {
                if (Vector3.Distance(kCurPos, kDragPanelPos[i]) < fMinDist)
                {
                    fMinDist = Vector3.Distance(kCurPos, kDragPanelPos[i]);
                    nMinPos = i;
                }
            }

            if (nMinPos == -1)
            {
                return;
            }
            
            for (int i = 0; i < SoldierTechDef.SOLDIER_COUNT; i++)
            { 
                m_kBottomIcon[i].color = (nMinPos == i) ? new Color(1f, 1f, 1f, 1f) : new Color(0.3f, 0.3f, 0.3f, 1f);
            }
        }

        /// <summary>
        /// Unsubscribes before wiring so this runs once per guide completion, then attaches the
        /// button handlers Start skipped.
        /// </summary>
        void OnGuideFinish()
        {
            Game.Instance().GetGuide().m_kFinishGuide -= OnGuideFinish;
            UIListen();
        }

        void OnDestroy()
        {
            AudioPlayer.Instance().Release("UI/Tech/BgAudio");
        }

        /// <summary>
        /// Starts this screen's looping background track and stops scene music; OnDisable reverses
        /// both.
        /// </summary>
        void OnEnable()
        {
            AudioPlayer.Instance().Play(AUDIO_TYPE.AT_UI_BGM, "UI/Tech/BgAudio", true, 1.0f);
            AudioPlayer.Instance().Stop(AUDIO_TYPE.AT_SCENE_BGM);
        }

        void OnDisable()
        {
            AudioPlayer.Instance().Stop(AUDIO_TYPE.AT_UI_BGM);
            AudioPlayer.Instance().Resume(AUDIO_TYPE.AT_SCENE_BGM);
        }

        /// <summary>
        /// Handlers are added with +=, so this must run only once per instance; it is reached
        /// either from Start or from OnGuideFinish, not both.
        /// </summary>
        void UIListen()
        {
            UIEventListener.Get(m_mainPanelRetBtn).onClick += onMainReturn;
            UIEventListener.Get(m_techConfirm).onClick += onTechConfirm;
            UIEventListener.Get(m_techCancel).onClick += onTechCancel;
            UIEventListener.Get(m_soldierConfirm).onClick += onSoldierConfirm;
            UIEventListener.Get(m_soldierCancel).onClick += onSoldierCancel;
            UIEventListener.Get(m_kAddTechPower).onClick += onAddTechPower;

            UIEventListener.Get(m_kCleanTechPowerMoney).onClick += OnCleanTechPower;
            UIEventListener.Get(m_kCleanTechPowerCardSoul).onClick += OnCleanTechPower;
        }

        /// <summary>
        /// Both reset buttons share this handler and the clicked object selects the currency;
        /// nothing happens when TechSystem reports no tech points invested.
        /// </summary>
        void OnCleanTechPower(GameObject kGo)
        {
            if (TechSystem.IsTechEmpty())
            {
                return;
            }

            if (kGo == m_kCleanTechPowerMoney)
            {
                Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.AskCleanTechPower, onConfirmCleanMoney, onCancelClean);

            }
            else if (kGo == m_kCleanTechPowerCardSoul)
            {
                Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.AskCleanTechPowerCardSoul, onConfirmCleanCardSoul, onCancelClean);

            }
        }

        /// <summary>
        /// Checks the money balance locally (at least 100) before asking TechSystem to reset;
        /// missing asset data silently aborts.
        /// </summary>
        void onConfirmCleanMoney()
        {
            var dataAssets = PlayerData.Instance().GetDataObject(DataTypeIndex.DTI_Base_Assets) as sanguoprotocol.SCDataMyAssets;
            if (dataAssets == null)
            {
                return;
            }

            if (dataAssets.money < 100)
            {
                Singleton<UIManager>.Instance().ShowMessageUI(ConstString.MoneyNotEnough);
                return;
            }


            TechSystem.CleanTechPowerMoney();
        }

        void onConfirmCleanCardSoul()
        {
            var dataAssets = PlayerData.Instance().GetDataObject(DataTypeIndex.DTI_Base_Assets) as sanguoprotocol.SCDataMyAssets;
            if (dataAssets == null)
            {
                return;
            }

            // Card soul reset needs at least 1000 * 100 = 100000 card soul before the request is
            // sent.
            if (dataAssets.cardsoul < 1000 * 100)
            {
                Singleton<UIManager>.Instance().ShowMessageUI(ConstString.CardSoulNotEnough);
                return;
            }


            TechSystem.CleanTechPowerCardSoul();
        }

        /// <summary>
        /// Cancel callback for the reset dialogs; declining needs no extra work here.
        /// </summary>
        void onCancelClean()
        {

        }

        /// <summary>
        /// Polling replaces events: a tech data change redraws only the popups currently active in
        /// the hierarchy, and an asset change redraws the tech power labels.
        /// </summary>
        void Update()

		{
			if (m_nTechDirtyFlag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Tech))
			{
				m_nTechDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Tech);
				if (m_techPanel.activeInHierarchy)
				{
					refTechUI();
				}
				
				if (m_soldierPanel.activeInHierarchy)
				{
					refSoldierUI();
				}
			}
			
			if (m_nAssetsDirtyFlag != PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Base_Assets))
			{
				m_nAssetsDirtyFlag = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_Base_Assets);
				refStar();
			}
		}

		/// <summary>
		/// Tech power comes from SYSInfoSystem, so it is refreshed whenever the base assets dirty
		/// flag moves.
		/// </summary>
		void refStar()
		{
			for (int i = 0; i < m_kCurStar.Length; i++)
			{
				m_kCurStar[i].text = SYSInfoSystem.Instance().GetTechPower().ToString();
			}
		}


		/// <summary>
		/// Swaps the overview for the detail panel and passes the troop type on to
		/// UITechDetailPanel.
		/// </summary>
		public void OnEnterDetail(EMiliType eMilitype)
		{
			m_kOverviewPanel.SetActive(false);
			m_kDetailPanel.SetActive(true);
			m_kDetailPanel.GetComponent<UITechDetailPanel>().OnEnter(eMilitype);
		}



		public void OnLeaveDetail()
		{
			m_kDetailPanel.SetActive(false);
			m_kOverviewPanel.SetActive(true);

		}

		void OnTitleReturnL()
		{
			OnLeaveDetail();
		}
		
		/// <summary>
		/// The troop type must be stored before refSoldierUI, which reads it for every lookup.
		/// </summary>
		public void OnEnterSoldierUpgrade(EMiliType eMilitype)
		{
			m_eCurMiliType = eMilitype;
			m_soldierPanel.SetActive(true);
			refSoldierUI();
		}

		
		/// <summary>
		/// Both fields must be set before refTechUI, which reads them to find the tech row and
		/// level.
		/// </summary>
		public void OnEnterTechUpgrade(EMiliType eMilitype, int nTechIndex)
		{
			m_eCurMiliType = eMilitype;
			m_nCurLevelUpTechIndex = nTechIndex;
			m_techPanel.SetActive(true);
			refTechUI();
		}
		
		void refTechUI()
		{
			// The troop's overall tech level selects which CSVTech row describes this item;
			// getSdrIndexByEnum maps the troop type to its slot in soldires.
			int nTechLevel = PlayerData.Instance().GetDataObject<sanguoprotocol.SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[this.getSdrIndexByEnum(m_eCurMiliType)].level;
			CSVTech.Item kTechItem = TechSystem.GetTechItem(m_eCurMiliType, nTechLevel, m_nCurLevelUpTechIndex);
			m_techImage.spriteName = kTechItem.strTechImg;
			
			int nCurLevelImg = PlayerData.Instance().GetDataObject<sanguoprotocol.SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[(int)m_eCurMiliType].itemsLevel[((int)m_nCurLevelUpTechIndex)];
			m_levelUp.text = "Lv." + nCurLevelImg;
			
			CSVTechLevel.Item kCSVTechLevelItem = TechSystem.GetNextTechLevelItem(m_eCurMiliType, m_nCurLevelUpTechIndex);
			
			// Item level 4 or more is treated as maxed: cost widgets and the confirm button are
			// hidden; otherwise e.g. level 2 shows "Lv.2 -- Lv.3" and the next row's star cost.
			if(PlayerData.Instance().GetDataObject<sanguoprotocol.SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[this.getSdrIndexByEnum(m_eCurMiliType)].itemsLevel[((int)m_nCurLevelUpTechIndex)] >= 4)
			{
				m_kNeedStar.gameObject.SetActive(false);
                m_kHammerSpr.gameObject.SetActive(false);
                m_techNeedStar.gameObject.SetActive(false);
				
				m_techName.text = kTechItem.strTechName;
				
				m_techConfirm.SetActive(false);
			}
			else
			{
				m_kNeedStar.gameObject.SetActive(true);
                m_kHammerSpr.gameObject.SetActive(true);
                m_techNeedStar.gameObject.SetActive(true);
				
				m_levelUp.text += " -- Lv." + (nCurLevelImg + 1);
				
				m_techName.text = kTechItem.strTechName;
				
				m_techNeedStar.text = kCSVTechLevelItem.nStar + "";
				
				m_techConfirm.SetActive(true);
			}
			
			// Totals the bonuses of every level already taken on this item; resistance bonus only
			// counts rows whose target troop equals ResTarget for the current troop.
			System.Collections.Generic.List<CSVTechLevel.Item> kTechItemList = TechSystem.GetPlayerCurrentTechPath(m_eCurMiliType, m_nCurLevelUpTechIndex);
			float fWuliBonus = 0;
			float fZhiliBonus = 0.0f;
			float fBingliBonus = 0.0f;
			float fResBonus = 0.0f; // 百分比		
			
			foreach (CSVTechLevel.Item kItem in kTechItemList)
			{
				if (kItem.nResMiliType == (int)TechSystem.ResTarget[(int)m_eCurMiliType])
				{
					fResBonus += kItem.fResBonus;
				}
				
				fWuliBonus += kItem.fWuliBonus;
				fZhiliBonus += kItem.fZhiliBonus;
				fBingliBonus += kItem.fBingliBonus;
			}
			
			// A null next row means no further level, so the next-level bonuses are treated as
			// zero.
			float fNextWuliBonus = kCSVTechLevelItem != null ? kCSVTechLevelItem.fWuliBonus : 0;
			float fNextZhiliBonus = kCSVTechLevelItem != null ? kCSVTechLevelItem.fZhiliBonus : 0;
			float fNextBingliBonus = kCSVTechLevelItem != null ? kCSVTechLevelItem.fBingliBonus : 0;
						
			//ref bonus
			for(int i = 0; i < 3; i ++)
			{
				m_arrValueLabel[i].text = string.Empty;
			}
			// Rows are packed: a stat with zero current and next bonus is skipped and later stats
			// move up, e.g. only an intelligence bonus lands in label 0. A value of 0.125 shows as
			// CeilToInt(12.5) = 13%, followed by the next gain in color as "(+n%)".
			int nValueLab = 0;
			if(fWuliBonus != 0.0f || fNextWuliBonus!= 0.0f)
			{
				m_arrValueLabel[nValueLab].text += ConstString.ForceWithColon + Mathf.CeilToInt(fWuliBonus * 100) +"%";
				if(fNextWuliBonus != 0.0f)
				{
					m_arrValueLabel[nValueLab].text += fontColor +  "(+" + Mathf.CeilToInt(fNextWuliBonus * 100) + "%)";
				}
				nValueLab ++;
			}
			
			if(fZhiliBonus != 0.0f || fNextZhiliBonus!= 0.0f)
			{	
				m_arrValueLabel[nValueLab].text += ConstString.IntelligenceWithColon + Mathf.CeilToInt(fZhiliBonus * 100) +"%";
				if(fNextZhiliBonus != 0.0f)
				{
					m_arrValueLabel[nValueLab].text += fontColor +  "(+" + Mathf.CeilToInt(fNextZhiliBonus * 100) + "%)";
				}
				nValueLab ++;
			}
			if(fBingliBonus != 0.0f || fNextBingliBonus!= 0.0f)
			{
				m_arrValueLabel[nValueLab].text += ConstString.StrengthWithColon + Mathf.CeilToInt(fBingliBonus * 100) +"%";
				if(fNextBingliBonus != 0.0f)
				{
					m_arrValueLabel[nValueLab].text +=  fontColor +  "(+" + Mathf.CeilToInt(fNextBingliBonus * 100) + "%)";
				}
				nValueLab ++;
			}
			
			//upgrade description
			if(kCSVTechLevelItem != null)
			{	
				if(kCSVTechLevelItem.nResMiliType != -1)	
				{	
					m_upgDesc.text = string.Format(ConstString.UpgDescTextFormat2, UTF8String.ms_StrMiliName[kCSVTechLevelItem.nResMiliType], ConstString.KillAndWound, System.Convert.ToInt32(fResBonus * 100), Mathf.CeilToInt(kCSVTechLevelItem.fResBonus *100));
				}else{
					m_upgDesc.text = string.Empty;
				}
			}else{
				if(fResBonus != 0.0f)
				{
					m_upgDesc.text = string.Format(ConstString.UpgDescTextFormat1, UTF8String.ms_StrMiliName[(int)TechSystem.ResTarget[(int)m_eCurMiliType]], ConstString.KillAndWound, System.Convert.ToInt32(fResBonus * 100));
				}else{
					m_upgDesc.text = string.Empty;
				}
			}
			
			// The description text comes from the same CSVTech row that supplied the name and
			// image.
			m_techDesc.text = kTechItem.strDesc;
			
		}
		
		/// <summary>
		/// Every slot receives the same next-soldier image for the current troop, then only the
		/// slot whose index equals the troop type's integer value stays visible.
		/// </summary>
		void refSoldierUI()
		{
			for (int i = 0; i < SoldierTechDef.SOLDIER_COUNT; i++)
			{
				CSVSoldier.Item kNextSoldierItem = TechSystem.GetNextSoldierItem(m_eCurMiliType);
				
				if(kNextSoldierItem != null)
				{	
					RenderUtility.LoadUITexture(m_nextSoldierImg[i], "UI/Tech/" + kNextSoldierItem.strImgName);
					m_nextSoldierImg[i].MakePixelPerfect();
				}
				
				if (i == (int)m_eCurMiliType)	
				{	
					m_nextSoldierImg[i].gameObject.SetActive(true);
				}else{
					m_nextSoldierImg[i].gameObject.SetActive(false);
				}
			}
			
			CSVSoldier.Item kItem = TechSystem.GetNextSoldierItem(m_eCurMiliType);
			m_nextSoldierName.text = fontColor + kItem.strName;
			m_strNextSldDesc.text = kItem.strDesc;


            // Current totals add the bonuses from all soldier tiers taken and from the troop's
            // tech upgrade path; the next tier's own bonuses are shown beside them.
            System.Collections.Generic.List<CSVSoldier.Item> kSoldierItemList = TechSystem.GetPlayerSoldierUpgradePath(m_eCurMiliType);
			System.Collections.Generic.List<CSVTechLevel.Item> kTechItemList = TechSystem.GetPlayerTechUpgradePath(m_eCurMiliType);
			float fWuliBonus = 0;
			float fZhiliBonus = 0.0f;
			float fBingliBonus = 0.0f;
			
			foreach(CSVSoldier.Item kSdrIt in kSoldierItemList)
			{
				fWuliBonus += kSdrIt.fWuliBonus;
				fZhiliBonus += kSdrIt.fZhiliBonus;
				fBingliBonus += kSdrIt.fBingliBonus;
			}
			foreach(CSVTechLevel.Item kTechIt in kTechItemList)
			{
				fWuliBonus += kTechIt.fWuliBonus;
				fZhiliBonus += kTechIt.fZhiliBonus;
				fBingliBonus += kTechIt.fBingliBonus;
			}
			
			float fNextWuliBonus = kItem.fWuliBonus;
			float fNextZhiliBonus = kItem.fZhiliBonus;
			float fNextBingliBonus = kItem.fBingliBonus;			
			
			m_soldierBonus[0].text = ConstString.ForceWithColon + string.Format(ConstString.SoldierBonusTextFormat, Mathf.CeilToInt(fWuliBonus * 100), fontColor , Mathf.CeilToInt(fNextWuliBonus * 100));
			m_soldierBonus[1].text = ConstString.IntelligenceWithColon + string.Format(ConstString.SoldierBonusTextFormat, Mathf.CeilToInt(fZhiliBonus * 100), fontColor , Mathf.CeilToInt(fNextZhiliBonus * 100));
			m_soldierBonus[2].text = ConstString.StrengthWithColon + string.Format(ConstString.SoldierBonusTextFormat, Mathf.CeilToInt(fBingliBonus * 100), fontColor , Mathf.CeilToInt(fNextBingliBonus * 100));
			
			m_upgradeDesc.text = string.Empty;

            //add special atk

            if (Mathf.CeilToInt(kItem.fSpAtkBonus * 100) != 0)
            {
                m_upgradeDesc.text = ConstString.SpecialATK + ConstString.Colon;
                if (m_eCurMiliType == EMiliType.MT_BuBing)
                {
                    m_upgradeDesc.text += UTF8String.GetSpAtkName(TechSystem.MiliSpAtkType[(int)m_eCurMiliType])
                                         + ConstString.ATK + " +" + Mathf.CeilToInt(kItem.fSpAtkBonus * 100) + "%";
                }
                else if (m_eCurMiliType == EMiliType.MT_GongBing)
                {
                    m_upgradeDesc.text += UTF8String.GetSpAtkName(TechSystem.MiliSpAtkType[(int)m_eCurMiliType])
                                        + ConstString.ATK + " +" + Mathf.CeilToInt(kItem.fSpAtkBonus * 100) + "%";
                }
                else if (m_eCurMiliType == EMiliType.MT_QiBing)
                {
                    m_upgradeDesc.text += UTF8String.GetSpAtkName(TechSystem.MiliSpAtkType[(int)m_eCurMiliType])
                                        + ConstString.ATK + " +" + Mathf.CeilToInt(kItem.fSpAtkBonus * 100) + "%";
                }              
            }

			// nUnlockOperation is a bit mask keyed by CSVZhanfa IDs: e.g. mask 6 (binary 110)
			// lists the operations with IDs 1 and 2. C# masks an int shift count to five bits, so
			// IDs above 31 wrap onto lower bits.
			if(kItem.nUnlockOperation != -1)
			{
				string strOperation = string.Empty;

                foreach (var entry in CSVZhanfa.Instance().m_kItems)
                {
                    var nCSVID = entry.Key;
                    int nBit = (1 << nCSVID);
                    if ((nBit & kItem.nUnlockOperation) == nBit)
                    {
                        var zhanfa = entry.Value;
                        strOperation += zhanfa.strOpName + " ";
                    }
                }

				if(strOperation != string.Empty)
				{	
					m_upgradeDesc.text += "\n" + ConstString.OpenOperation + strOperation;
				}
			}
			// Cost of the next soldier tier, which onSoldierConfirm checks against current tech
			// power.
			m_soldierNeedStar.text = kItem.nNeedStar + "";
		}
		
		void onMainReturn(GameObject go)
		{
			Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_TECH);
		}
		
		/// <summary>
		/// At the top level a notice is shown and the popup stays open; with too little power a
		/// notice is shown but the popup still closes; otherwise the upgrade is requested and the
		/// popup closes.
		/// </summary>
		void onTechConfirm(GameObject go)
		{
			CSVTechLevel.Item kNextItem = TechSystem.GetNextTechLevelItem(m_eCurMiliType, m_nCurLevelUpTechIndex);
			
			if(kNextItem != null)
			{	
				int nOwnPower = SYSInfoSystem.Instance().GetTechPower();
				if(nOwnPower < kNextItem.nStar)
				{
					SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.TechPowerNotEnough);
				}else{
					TechSystem.TechUpgrade(m_eCurMiliType, m_nCurLevelUpTechIndex);
				}
			}else{
				SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.TechLevelIsTop);
				return;
			}
			
			m_techPanel.SetActive(false);
		}
		
		void onTechCancel(GameObject go)
		{
			m_techPanel.SetActive(false);
		}
		
		/// <summary>
		/// Checks run before any dialog opens; the upgrade itself is only sent from
		/// OnSendUpgradeRequest when the player confirms the dialog.
		/// </summary>
		void onSoldierConfirm(GameObject go)
		{
			CSVSoldier.Item kNextItem = TechSystem.GetNextSoldierItem(m_eCurMiliType);
			
			if(kNextItem == null)
			{	
				SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.SoldierLevelIsTop);
				return;
			}
			
			int nOwnPower = SYSInfoSystem.Instance().GetTechPower();
			if(nOwnPower < kNextItem.nNeedStar)
			{
				SYSInfoSystem.Instance().AddUIMessageNotice(ConstString.TechPowerNotEnough);
				return;
			}

		    var confirm = Singleton<UIManager>.Instance().ShowConfirmAskUI(ConstString.UI_Tech_UpgradeConfirm);
            confirm.GetComponent<UIMessageBoxConfirm>().m_eventOnConfirm += OnSendUpgradeRequest;
            confirm.GetComponent<UIMessageBoxConfirm>().m_eventOnCancel += OnCloseAskUI;
		}

        /// <summary>
        /// The popup closes right after the request, and redraws happen later through the tech
        /// dirty flag in Update.
        /// </summary>
        void OnSendUpgradeRequest()
        {
            TechSystem.SoldierUpgrade(m_eCurMiliType);
            m_soldierPanel.SetActive(false);
        }

        void OnCloseAskUI()
        {
            Singleton<UIManager>.Instance().OnCloseConfirmAskUI();
        }
		
		void onSoldierCancel(GameObject go)
		{
			m_soldierPanel.SetActive(false);
		}

        /// <summary>
        /// Opens the shop screen so the player can get more tech power.
        /// </summary>
        void onAddTechPower(GameObject kGo)
        {
            Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_SHOP, -1, -1);
        }
		
		/// <summary>
		/// Maps the three troop types to slots 0 to 2 and anything else to -1; refTechUI indexes
		/// soldires with this result directly, so only these three types can be displayed there.
		/// </summary>
		int getSdrIndexByEnum(EMiliType miliType)
		{
			switch(miliType)
			{
				case EMiliType.MT_BuBing: return 0;
				case EMiliType.MT_GongBing: return 1;
				case EMiliType.MT_QiBing: return 2;
				default : return -1;
			}
		}
		
	
}
