/*
 * A ranking panel that clones a fixed pool of 50 row objects from a template on Start and then
 * redraws them from SYSRankingSystem whenever that system's update time for the current list
 * changes. SetType picks the list. It asks the server for that list only the first time the type
 * is chosen, zeroes the cached update time so the next frame redraws, and loads the column titles
 * and reward image from CSVTopList. Update calls Refresh every frame. Refresh fills one row per
 * received entry, hides the rest, and shows a message label while there is nothing to list.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
    
public class UIRankingItem : MonoBehaviour
{
	private const int ms_nMaxItemCount = 50;

	public UIPanel m_kDragPanel;

	public UIRankingItemFiller m_kItem;

	public CP_LabelFiller m_kTitle;

	public GameObject m_kLabelDefault;

	public UILabel m_kLabelResetTime;

	public UIGrid m_kContentGrid;

	public UIGrid m_kRewardGrid;

	public UILabel m_kMyRank;

	public UITexture m_kTextureReward;

	public Color m_kTitleDesc;

	public Color m_kMyLine;

	public Color m_kDefaultColor;

	private SpringPanel sp;

	private int m_iRankType = -1;

	private List<UIRankingItemFiller> m_TopLabels = new List<UIRankingItemFiller>();

	private int m_iLastUpdateTime;

    private int m_iResetTime;

	private Dictionary<int, bool> m_ReqUpdate = new Dictionary<int, bool>();

    private bool m_bReqUpdate;

	private void Awake()
	{
		this.m_kItem.gameObject.SetActive(false);
		this.m_kLabelDefault.GetComponent<UILabel>().text = ConstString.WaitingForMessage;
		this.m_kLabelDefault.SetActive(true);
		this.m_kMyRank.text = string.Format(ConstString.OutOfRank, 100);
        this.m_kLabelResetTime.text = this.GetTime(946684800);
	}

	private void Start()
	{
		this._initItems();
		this.m_kTitle.SetColor(this.m_kTitleDesc);
		this.sp = this.m_kDragPanel.GetComponent<SpringPanel>();
	}

	private void _initItems()
	{
		// Builds all 50 rows once, so a ranking never shows more than 50 entries. Refresh hides
		// the rows it doesn't need instead of creating or destroying any.
		for (int i = 0; i < 50; i++)
		{
			UIRankingItemFiller uIRankingItemFiller = NGUITools.AddChild(this.m_kContentGrid.gameObject, this.m_kItem.gameObject).GetComponent<UIRankingItemFiller>();
			this.m_TopLabels.Add(uIRankingItemFiller);
		}
		// The template is destroyed and its reference cleared after cloning, so this method can
		// run only once per component.
		UnityEngine.Object.Destroy(this.m_kItem.gameObject);
		this.m_kItem = null;
	}

	private void Update()
	{
		this.Refresh();
	}

	public void Refresh()
	{
		// This runs every frame before the update-time check. The reward texture is resized to its
		// pixel size whenever its x scale is 1, even on frames with no new data.
		if (Mathf.Approximately(1f, this.m_kTextureReward.transform.localScale.x))
		{
			this.m_kTextureReward.MakePixelPerfect();
		}
		// The update time is the only change marker. While the system keeps reporting the same
		// value, including 0 right after SetType, nothing is redrawn and the waiting message stays
		// up.
		if (this.m_iLastUpdateTime == SYSRankingSystem.Instance().GetUpdateTime(this.m_iRankType))
		{
			return;
		}
		this.m_iLastUpdateTime = SYSRankingSystem.Instance().GetUpdateTime(this.m_iRankType);
        this.m_iResetTime = SYSRankingSystem.Instance().GetResetTime(this.m_iRankType);
        // A reset time of 0 means the list has no reset, so a fixed text is shown instead of a
        // date.
        if (this.m_iResetTime != 0)
        {
            this.m_kLabelResetTime.text = this.GetTime(this.m_iResetTime);
        }
        else
        {
            this.m_kLabelResetTime.text = ConstString.UnReset;
        }
		List<SYSRankingSystem.TopListItem> rankItems = SYSRankingSystem.Instance().GetRankItems((ERankType)this.m_iRankType);
		if (rankItems == null || rankItems.Count == 0)
		{
			for (int i = 0; i < this.m_TopLabels.Count; i++)
			{
				this.m_TopLabels[i].gameObject.SetActive(false);
			}
			this.m_kLabelDefault.SetActive(true);
			this.m_kLabelDefault.GetComponent<UILabel>().text = ConstString.EmptyRank;
			return;
		}
		int myRank = SYSRankingSystem.Instance().GetMyRank(this.m_iRankType);
		// -1 from GetMyRank means the player is not on this list.
		if (myRank != -1)
		{
			this.m_kMyRank.text = myRank.ToString();
		}
		else
		{
			this.m_kMyRank.text = ConstString.OutOfRank;
		}
		this.m_kLabelDefault.SetActive(false);
		// Each received entry fills its row: the name and the list's value (power on the power
		// lists, the server's score on the others), the player's own line in its colour.
		for (int i = 0; i < rankItems.Count && i < this.m_TopLabels.Count; i++)
		{
			SYSRankingSystem.TopListItem rankItem = rankItems[i];
			List<string> labels = new List<string>();
			labels.Add(rankItem.playername);
			// This choice depends on the numeric order of ERankType: every type at or above
			// ERT_Zhanli is treated as a power list.
			labels.Add(this.m_iRankType >= (int)ERankType.ERT_Zhanli ? rankItem.maxZhanli.ToString() : rankItem.param2);
			this.m_TopLabels[i].gameObject.SetActive(true);
			this.m_TopLabels[i].SetRank(rankItem.rank, labels, (rankItem.playerID == PlayerData.Instance().GetPlayerID()) ? this.m_kMyLine : this.m_kDefaultColor);
		}
		// Hides the rows left over after the received entries. For example, 12 entries leave rows
		// 12 to 49 hidden, and 50 or more entries hide none.
		for (int j = rankItems.Count; j < this.m_TopLabels.Count; j++)
		{
			this.m_TopLabels[j].gameObject.SetActive(false);
		}
		
		// The grids are laid out again so that hidden rows leave no gaps.
		this.m_kContentGrid.repositionNow = true;
		this.m_kContentGrid.Reposition();
		this.m_kRewardGrid.repositionNow = true;
		this.m_kRewardGrid.Reposition();
	}

	public void SetType(int nType)
	{
        // Scrolls the drag panel back to the top. sp is assigned in Start, so SetType needs Start
        // to have run first.
        sp.target.y = 0;
        sp.enabled = true;
		// Each type is requested at most once for the life of this component. The flag is never
		// cleared, so later switches back to a type use whatever data the ranking system already
		// holds.
		if (!this.m_ReqUpdate.ContainsKey(nType) || !this.m_ReqUpdate[nType])
		{
			SYSRankingSystem.Instance().RequestUpdate(nType);
			this.m_ReqUpdate[nType] = true;
		}
		this.m_iRankType = nType;
		// Zeroing the cached time makes the next Refresh treat any non-zero update time as new and
		// redraw the list.
		this.m_iLastUpdateTime = 0;
        this.m_iResetTime = 0;
		this.m_kLabelDefault.GetComponent<UILabel>().text = ConstString.WaitingForMessage;
		this.m_kLabelDefault.SetActive(true);
		CSVTopList.Item item = CSVTopList.Instance().GetItem(nType);
		if (item != null)
		{
			List<string> list = new List<string>();
			list.Add(item.strCol1);
			list.Add(item.strCol2);
			list.Add(item.strCol3);
			list.Add(item.strCol4);
			this.m_kTitle.Fill(list);
			RenderUtility.LoadUITexture(this.m_kTextureReward, Path.Combine("UI/Activity", item.strRewardImg), RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED, null);
			this.m_kTextureReward.MakePixelPerfect();
		}
	}

    private string GetTime(int timestamp)
    {
        return UT_TimeSystem.FormatTime((ulong)timestamp, ConstString.UI_Date_Fmt1);
    }

}
