/*
 * Shows a resource tip with a shared resource icon, the resource's name, its usage text and owned
 * count, and below them a list of places to obtain it. SetItem fills the header and then calls
 * RefreshUI, which builds the list from SYSInfoSystem. RefreshUI reuses pooled UITipItemChild rows
 * and clones more only when there are more sources than rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UITipItem : MonoBehaviour
{
		public GameObject m_kBtnClose;
		public UIGrid m_kGrid;
		public UITip m_kTip;
		private UIResIcon resIcon;
		public UILabel m_kLabName;
		public UILabel m_kLabDetail;
		public UILabel m_kLabCount;
		public UITipItemChild m_kItem;
		
		private ERewardType m_eType;
		private int m_nItemCsvID;
		
		private List<UITipItemChild>  m_kListItem = new List<UITipItemChild>();

		void Start()
		{
			UIEventListener.Get(m_kBtnClose).onClick = OnClose;
		}
		
		public GameObject m_kIconPos;
		
		public void SetItem(int iResClass, int iResType)
		{
			m_eType = (ERewardType)iResClass;
			m_nItemCsvID = iResType;
			
			this.gameObject.SetActive(true);
			
			// The icon is fetched from SYSInfoSystem once and reused on later calls, and each call
			// moves it under m_kIconPos again.
			if(resIcon == null)
			{
				resIcon = SYSInfoSystem.Instance().GetResIcon();
			}
			
			UIManager.AddChild(m_kIconPos, resIcon.gameObject);
			resIcon.gameObject.SetActive(true);
			resIcon.SetRes(iResClass, iResType, 0, 0);
			
			m_kLabName.text = SYSInfoSystem.Instance().GetResourceName((ERewardType)iResClass, iResType);
			m_kLabDetail.text = SYSInfoSystem.Instance().GetCommonResConsumeDesc(iResClass);
			
			if(m_kLabDetail.relativeSize.y > 1)
			{
				m_kLabDetail.pivot = UIWidget.Pivot.Left;
			}
			
			m_kLabCount.text = "x" + StringHelper.NumberSpilt(SYSInfoSystem.Instance().GetResourceNum((ERewardType)iResClass, iResType));
			
			RefreshUI();
		}
		
		private void RefreshUI()
		{
			List<TipData>  kListData	=	SYSInfoSystem.Instance().GetResSourceList(m_eType);
			// Example: with 2 pooled rows and 5 sources, 3 clones are added and all 5 rows are
			// filled; a later call with 3 sources adds none and hides rows 3 and 4.
			if(m_kListItem.Count <= kListData.Count)
			{
				// The template is hidden first, so clones start inactive until
				// UITipItemChild.SetData activates them.
				m_kItem.gameObject.SetActive(false);
                for (int i = 0, iItemCount = kListData.Count - m_kListItem.Count; i < iItemCount; i++)
				{
					GameObject kGo				= 	NGUITools.AddChild(m_kGrid.gameObject, m_kItem.gameObject);
					UITipItemChild kItem		=	kGo.GetComponent<UITipItemChild>();
					
					if(kItem == null)
					{
						// A clone without UITipItemChild ends the refresh here, before any row is
						// filled or the grid is repositioned.
						return;
					}
					
					m_kListItem.Add(kItem);
				}
			}

            for (int i = 0; i < m_kListItem.Count; i++)
            {
                if (i < kListData.Count)
                {
                    m_kListItem[i].SetData(kListData[i]);
                }
                else
                {
                    m_kListItem[i].gameObject.SetActive(false);
                }
			}

			m_kGrid.repositionNow = true;
		}

		void OnClose(GameObject kGo)
		{
			m_kTip.CloseTip(null);
		}
}
