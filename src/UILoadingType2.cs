/*
 * Shows a loading tip and a card chosen by a CSVLoading row, and fades the foreground sprites in
 * step with the loading progress.
 */
using UnityEngine;

public class UILoadingType2 : MonoBehaviour
{
	public UISprite[]		m_kForeground;
	public UILabel			m_kDesc;
	
	public void SetPercent(float fPercent)
	{
	    for( int i = 0; i < m_kForeground.Length; ++ i )
	    {
	    	// The alpha is the progress itself, so the sprites are invisible at 0 and opaque at 1.
	    	m_kForeground[i].alpha = fPercent;
	    }
	}

    //读表获得一个id然后再找卡牌，暂时因为卡牌表里没有
    public void Show( int nLoadingId )
    {
        CSVLoading.Item kItem = CSVLoading.Instance().GetItem(nLoadingId);
        // Falls back to row 0 when the requested id is absent.
        if (kItem == null)
            kItem = CSVLoading.Instance().GetItem(0);

        m_kDesc.text = kItem.strDesc;
        UIRemoteCard kRemoteCard = UICardFactory.GetUIRemoteCard();
        // Each call adds a new remote card as a child of this object.
        UIManager.AddChild(gameObject, kRemoteCard.gameObject);
        kRemoteCard.SetReomoteCard(new Card(kItem.nCardId1, 1, 0), null, null, EBigCardDisplayType.DT_Big);
        kRemoteCard.gameObject.transform.localPosition = new Vector3(-220, -2.67409f, -10);
        kRemoteCard.gameObject.transform.localScale = new Vector3(1, 1, 1);
        kRemoteCard.gameObject.SetActive(true);
        gameObject.SetActive(true);
    }

	// Use this for initialization
	void Start () 
	{
	}
	
	void OnDestroy ()
	{
	}
}
