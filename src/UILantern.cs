/*
 * Shows a rotating head image and name like a lantern. Run fills a list of random card IDs,
 * optionally with the player as entry -1, then a repeating Unity invoke moves the front entry to
 * the back at each interval and redraws from the front. Stop cancels the invoke and settles the
 * front entry on the player or on a card. Run and Stop must alternate: a second Run, or a Stop
 * without a Run, only logs an error.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILantern : MonoBehaviour
{
    private const int PLAYER_ID = -1;
    private bool m_bResetWithPlayer;
    private bool m_bStopWithPlayer;
    private int m_nCount;
    private int m_nMinID;
    private int m_nMaxID;
    public UITexture m_kHeadTexture;
    public UILabel m_kRewardName;
    public UISprite m_kHeadSpr;
    public UILabel m_kName;
    /// <summary>
    /// The front entry is the one displayed, and -1 marks the player. The list is empty until Run,
    /// so the readers below need Run to have been called first.
    /// </summary>
    private List<int> m_kCardList;

    private void Awake()
    {
        this.m_kCardList = new List<int>();
    }

    public string GetCurName()
    {
        int num = this.m_kCardList[0];
        if (num == -1)
        {
            return PlayerData.Instance().GetPlayerName();
        }
        return CSVCard.Instance().GetItem(num).strName;
    }

    private void GenNewNpcList()
    {
        this.m_kCardList.Clear();
        for (int i = 0; i < this.m_nCount; i++)
        {
            // Unity's integer Range excludes the max, so IDs fall in [min, max).
            this.m_kCardList.Add(UnityEngine.Random.Range(this.m_nMinID, this.m_nMaxID));
        }
        // Replaces the first draw with the player at the end, which needs nCount of at least 1.
        // E.g. draws [5,8,2] become [8,2,-1], so the ticks show 2 and then the player.
        if (this.m_bResetWithPlayer)
        {
            this.m_kCardList.RemoveAt(0);
            this.m_kCardList.Add(-1);
        }
    }

    private void UpsetCardList()
    {
        int num = this.m_kCardList[0];
        this.m_kCardList.RemoveAt(0);
        this.m_kCardList.Add(num);
    }

    private void LanternRepeated()
    {
        this.UpsetCardList();
        this.UpdateTexture();
        this.UpdateName();
    }

    public void Run(bool bResetWithPlayer, bool bStopWithPlayer, int nCount, int nMinID, int nMaxID, float fInterval, string strRewardName)
    {
        this.m_bResetWithPlayer = bResetWithPlayer;
        this.m_bStopWithPlayer = bStopWithPlayer;
        this.m_nCount = nCount;
        this.m_nMinID = nMinID;
        this.m_nMaxID = nMaxID;
        this.m_kRewardName.text = strRewardName;
        this.GenNewNpcList();
        if (base.IsInvoking("LanternRepeated"))
        {
            Debug.LogError("you have to stop lantern first");
        }
        else
        {
            base.InvokeRepeating("LanternRepeated", 0f, fInterval);
        }
    }

    public void SetActive(bool bActive)
    {
        base.gameObject.SetActive(bActive);
    }

    public void Stop()
    {
        if (!base.IsInvoking("LanternRepeated"))
        {
            Debug.LogError("you have to run lantern first");
        }
        else
        {
            base.CancelInvoke("LanternRepeated");
            // Remove takes out the player if present, so Insert leaves a single -1 at the front.
            // Otherwise a player at the front is rotated away so that a card shows.
            if (this.m_bStopWithPlayer)
            {
                this.m_kCardList.Remove(-1);
                this.m_kCardList.Insert(0, -1);
            }
            else if (this.m_kCardList[0] == -1)
            {
                this.UpsetCardList();
            }
            this.UpdateTexture();
            this.UpdateName();
        }
    }

    private void UpdateName()
    {
        this.m_kName.text = this.GetCurName();
    }

    private void UpdateTexture()
    {
        if (this.m_kCardList[0] == -1)
        {
            this.m_kHeadSpr.spriteName = "player" + (PlayerData.Instance().GetCharAvatarID() + 1);
        }
        else
        {
            this.m_kHeadSpr.spriteName = CSVCard.Instance().GetItem(this.m_kCardList[0]).strSprite;
        }
    }
}
