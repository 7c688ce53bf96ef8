/*
 * One ranking row. The rank is shown as a badge texture for the top places and as a number
 * otherwise, and the row's text columns and colour are filled from the caller. When a drag list
 * drives the row, RefreshData feeds it the same values through UIData.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIRankingItemFiller : UIDragBaseItem
{
	public class UIData
	{
		public int rank;

		public List<string> labels;

		public Color color;
	}

	private const string fileHead = "UI/Ranking/Badge_1";

	public UILabel m_kLabRank;

	public UITexture m_kTexRank;

	public CP_LabelFiller m_kLabelFilter;

	private int m_nRank = -1;

	public void SetRank(int nRank, List<string> labels, Color color)
	{
		this.m_nRank = nRank;
		this.m_kLabelFilter.Fill(labels);
		this.m_kLabelFilter.SetColor(color);
		// Any rank of 3 or less, including 0 or a negative value, gets a texture whose path is the
		// prefix plus the rank. For example, rank 2 loads "UI/Ranking/Badge_12".
		if (nRank <= 3)
		{
			this.m_kLabRank.gameObject.SetActive(false);
			this.m_kTexRank.gameObject.SetActive(true);
			RenderUtility.LoadUITexture(this.m_kTexRank, "UI/Ranking/Badge_1" + nRank.ToString(), RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
		}
		else
		{
			this.m_kLabRank.gameObject.SetActive(true);
			this.m_kLabRank.text = nRank.ToString();
			this.m_kTexRank.gameObject.SetActive(false);
		}
	}

	protected override void RefreshData()
	{
		// Data of any other type is ignored, so the row keeps its previous contents.
		UIRankingItemFiller.UIData uIData = base.Data as UIRankingItemFiller.UIData;
		if (uIData != null)
		{
			this.SetRank(uIData.rank, uIData.labels, uIData.color);
		}
	}
}
