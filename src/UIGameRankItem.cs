/*
 * Fills one leaderboard row with the rank, a name cut to 10 characters, the power text and a card
 * portrait, and shows the player's own row in yellow.
 */
using UnityEngine;

public class UIGameRankItem : MonoBehaviour
{
    public GameObject m_kHead;
    public UILabel m_kName;
    public UILabel m_kZhanli;

    public UILabel m_kRank;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void Fill(int rank, int csvid, string name, string zhanli, bool bself)
    {
        m_kName.text = CSVUtility.TruncName(name, 10);
        m_kZhanli.text = zhanli;
        m_kRank.text = rank.ToString();

        UIPortraitById pie = UICardFactory.GetUIPortraitById();
        UIManager.AddChild(m_kHead, pie.gameObject);
        pie.gameObject.SetActive(true);        
        // Card IDs missing from the card table fall back to ID 15.
        if (CSVCard.Instance().GetItem(csvid) != null)
            pie.SetId(csvid);
        else pie.SetId(15);
        m_kHead.transform.localScale = Vector3.one * 0.64f;
        // Removes the head's own texture, so only the added portrait shows in that slot.
        Destroy(m_kHead.GetComponent<UITexture>());
        if (bself)
        {
            m_kRank.color = Color.yellow;
            m_kName.color = Color.yellow;
            m_kZhanli.color = Color.yellow;
        }
        else
        {
            m_kRank.color = Color.white;
            m_kName.color = Color.white;
            m_kZhanli.color = Color.white;
        }
    }
}
