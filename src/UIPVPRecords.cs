/*
 * Lists battle records between two teams in a round using a fixed pool of rows, and replays a
 * record when its watch button is clicked. Awake clones the row template into the grid, Fill
 * copies the system's records into the rows, and Update both refreshes on data version changes and
 * tells rows which index sits at the scroll centre. Watching downloads the battle data by form
 * post, deserializes it and hands it to the battle system.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using sanguoprotocol;
using ProtoBuf;

public class UIPVPRecords : MonoBehaviour
{
    /// <summary>
    /// Number of rows made in Awake; records beyond this count are not shown.
    /// </summary>
    private const int maxrecord = 18;
    public GameObject m_kGrid;   
    public GameObject m_kItem;
    public GameObject m_kPrompt;

    public int m_nTeamID1 { get; private set; }
    public int m_nTeamID2 { get; private set; }
    public int m_nRound { get; private set; }

    private List<UIRecordAbstract> m_kRecords = new List<UIRecordAbstract>();
    private int m_nVersion = -1;

    void Awake()
    {
        m_kItem.SetActive(true);

        // Each clone holding a record row joins the pool and gets a watch listener; every clone
        // starts hidden.
        for (int i = 0; i < maxrecord; i++)
        {
            GameObject go = NGUITools.AddChild(m_kGrid, m_kItem);
            UIRecordAbstract kItem = go.GetComponentInChildren<UIRecordAbstract>();
            if (kItem != null)
            {
                m_kRecords.Add(kItem);
                UIEventListener.Get(kItem.m_kBtnWatch).onClick += OnRecordClick;
            }
            go.SetActive(false);
        }
        m_kItem.SetActive(false);
    }
    
    void Start()
    {
        m_kPrompt.SetActive(true);
    }

    int m_nCenterIndex = -1;

    void Update()
    {
        if (m_nVersion != GetDataVersion())
        {
            m_nVersion = GetDataVersion();
            Refresh();
        }

        // Skipped while the grid has a reposition pending. The centre index is the scroll parent's
        // y divided by the cell height, floored, plus 1: y 250 with cell height 100 gives 3. Rows
        // whose team id is -1 are not told.
        if (!m_kGrid.GetComponent<UIGrid>().repositionNow)
        {
            int index = Mathf.FloorToInt(m_kGrid.transform.parent.transform.localPosition.y / m_kGrid.GetComponent<UIGrid>().cellHeight) + 1;
            if (m_nCenterIndex != index)
            {
                m_nCenterIndex = index;
                foreach (var kItem in m_kRecords)
                {
                    if (kItem.m_nTeamid != -1)
                    {
                        kItem.SetCenter(m_nCenterIndex);
                    }
                }
            }      
        }
    }

    void Refresh()
    {
        Fill(m_nRound, m_nTeamID1, m_nTeamID2);
    }

    void OnRecordClick(GameObject go)
    {
        foreach (var kItem in m_kRecords)
        {
            if (kItem.m_kBtnWatch == go)
            {
                StartCoroutine(GetBattleData(kItem.m_kRecord.battleid));
                break;
            }
        }
    }

    int GetDataVersion()
    {
        return Singleton<SYSTeamBattleSystem>.Instance().GetDataVersion(SYSTeamBattleSystem.DataVersion.Records);
    }

    public void Fill(int round, int teamid1, int teamid2)
    {
		m_nRound = round;
		m_nTeamID1 = teamid1;
		m_nTeamID2 = teamid2;
		List<SYSTeamBattleSystem.RecordAbstract> records = Singleton<SYSTeamBattleSystem>.Instance().GetRecord(m_nRound, m_nTeamID1, m_nTeamID2);
		// When the system has no records, the rows and the prompt are left as they were.
		if (records != null)
		{
			int i = 0;
			for (; i < m_kRecords.Count && i < records.Count; i++)
			{
				m_kRecords[i].Fill(records[i]);
				m_kRecords[i].SetIndex(i);
				m_kRecords[i].transform.parent.gameObject.SetActive(true);
			}

			for (; i < m_kRecords.Count; i++)
			{
				m_kRecords[i].transform.parent.gameObject.SetActive(false);
			}

            // Asks the grid to lay out the shown rows again and hides the empty-list prompt.
            m_kGrid.GetComponent<UIGrid>().repositionNow = true;
            m_kPrompt.SetActive(false);
		}
	}


    IEnumerator GetBattleData(string battleid)
    {
        float fBeginTime = Time.time;
        WWWForm kForm = new WWWForm();
        kForm.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Method), CSVUtility.GetPhpMethodName(EUrlMethodType.EUMT_GETBRECORD));
        kForm.AddField(CSVUtility.GetUrlParamName(EUrlParamType.EUPT_Battleid), battleid);
        WWW www = new WWW(Singleton<SdkInterface>.Instance().Data.BattleRecordUrl, kForm);
        yield return www;
        // Gives up without a replay if the download is still not done more than a second after the
        // request started.
        while (!www.isDone)
        {
            if (Time.time - fBeginTime > 1)
            {
                yield break;
            }
            yield return new WaitForEndOfFrame();
        }

        MemoryStream kSteam = new MemoryStream(www.bytes);
        BattleData battledata = NetReciever.m_kSerializer.Deserialize(kSteam, null, typeof(BattleData)) as BattleData;
        if (battledata == null)
        {
            yield break;
        }
        Singleton<SYSTeamBattleSystem>.Instance().m_bFighting = true;
        Singleton<SYSBattleSystem>.Instance().WatchRecord(battledata);
    }
}
