/*
 * Runs the reveal of a single lottery draw in one of two modes chosen by Init. In select mode,
 * four face cards and four card backs are laid out. Clicking a back asks the SetClicker delegate
 * whether to proceed. The caller then passes in the real card and decoy cards, and the cutoff
 * animation reveals the chosen slot. In single-card mode the select panel is hidden. Both modes
 * then show the drawn card on a large panel after delays set with Invoke. A later click on that
 * panel calls the SetFinishDealer delegate. The isWaiting and m_bCardBackMoving flags block clicks
 * during animations.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILotteryShow : MonoBehaviour
{
    public delegate void Dealer();

    public delegate bool OnClick(GameObject go);

    /// <summary>
    /// Sizes the card arrays and loops. CardPos and m_kAnimation are indexed by slot, so both must
    /// have at least this many entries.
    /// </summary>
    private const int ShowCardNum = 4;

    //choose card panel
    public GameObject m_kBtnPanelGeneral;
    public GameObject m_kSpriteBigCardNew;
    public GameObject m_kSpriteBigCardNormal;
    public GameObject m_kSpriteNewTxt;
    public GameObject m_kCardDetail;
    public GameObject m_kLabel0;
    public GameObject m_kLabel1;
    public GameObject m_kLabel2;
    public GameObject m_kLabelName;
    private UIRemoteCard m_kRemoteCard;
    private GameObject goChildBigCard;
    private bool m_bNewCard;
    private bool m_bSingleCardBgrEnable;

    //animation
    public GameObject m_kSelectEffect;
    public GameObject _openEffect;
    public GameObject m_kCardBackSeed;
    private GameObject[] m_kCardBackList = new GameObject[ShowCardNum];
    private GameObject[] m_kCardList = new GameObject[ShowCardNum];
    /// <summary>
    /// Slot x positions are 230 apart. This matches the formula in ShowSelectResult that places the
    /// select effect.
    /// </summary>
    private Vector3[] CardPos =
		{
            new Vector3(-345, -10, -1), new Vector3(-115, -10, -1), 
            new Vector3(115, -10, -1), new Vector3 (345, -10, -1)
		};
    private Vector3 CardScale = new Vector3(0.65f, 0.65f, 1.0f);

    /// <summary>
    /// Set when a back is accepted for selection. It blocks further selections until
    /// OnEnableSelectClick runs 1.5 s after the result is shown, or until the clicker rejects the
    /// click.
    /// </summary>
    private bool isWaiting;
    /// <summary>
    /// Slot the player picked, or -1. SetSelectCard and SetOtherCards use it to decide where the
    /// real card goes.
    /// </summary>
    private int m_nCurSelectIndex = -1;
    private int m_nAniCardIndex = -1;

    /// <summary>
    /// True for 1 s after PrepareClick, while the backs animate into place. Clicks are ignored
    /// during this time.
    /// </summary>
    private bool m_bCardBackMoving;
    private bool m_bShowGotCard = false;
    private bool m_bGotCard = false;
    public GameObject[] m_kAnimation = new GameObject[ShowCardNum];

    private Card m_kRealCard = null;
    private Dealer m_kFinishDealer = null;
    private OnClick m_kClicker = null;

    public GameObject m_kSelectPanel;
    public GameObject m_kSingleCardPanel;
    private bool m_bSingleCardShowMode;

    void Awake()
    {
        m_kSingleCardPanel.SetActive(false);
    }

    /// <summary>
    /// Backs are destroyed only for slots whose face card exists. In single-card mode neither array
    /// is filled, and only the large card is released.
    /// </summary>
    void OnDestroy()
    {
        if (null != m_kRemoteCard && null != m_kRemoteCard.gameObject)
        {
            Destroy(m_kRemoteCard.gameObject);
            m_kRemoteCard = null;
            goChildBigCard = null;
        }
        for (int i = 0; i < ShowCardNum; i++)
        {
            if (m_kCardList[i] != null)
            {
                Destroy(m_kCardList[i]);
                m_kCardList[i] = null;
                Destroy(m_kCardBackList[i]);
                m_kCardBackList[i] = null;
            }
        }
    }

    /// <summary>
    /// Reuses existing face-card objects. On every call it reparents them under the select panel
    /// and resets their position and scale.
    /// </summary>
    void CreateBigCard()
    {
        for (int i = 0; i < m_kCardList.Length; i++)
        {
            if (m_kCardList[i] == null)
            {
                m_kCardList[i] = UICardFactory.GetUIRemoteCard().gameObject;
            }
            UIManager.AddChild(m_kSelectPanel, m_kCardList[i]);
            m_kCardList[i].transform.localPosition = CardPos[i];
            m_kCardList[i].transform.localScale = CardScale;
        }
    }

    void PrepareClick()
    {
        for (int i = 0; i < ShowCardNum; i++)
        {
            if (m_kCardBackList[i] == null)
            {
                m_kCardBackList[i] = Instantiate(m_kCardBackSeed) as GameObject;
            }
            // The back picked in the previous round is replaced with a fresh instance and the
            // selection is cleared. The other backs are reused.
            if (m_nCurSelectIndex == i)
            {
                Destroy(m_kCardBackList[i]);
                m_kCardBackList[i] = Instantiate(m_kCardBackSeed) as GameObject;
                m_nCurSelectIndex = -1;
            }
            // The null check keeps repeated calls (for example from TurnBackCards) from
            // subscribing the handler more than once.
            if (UIEventListener.Get(m_kCardBackList[i]).onClick == null)
            {
                UIEventListener.Get(m_kCardBackList[i]).onClick += OnSelectBgrClick;
            }
			UIManager.AddChild(m_kAnimation[i], m_kCardBackList[i]);
            m_kCardBackList[i].transform.localPosition = Vector3.zero;
            m_kCardBackList[i].transform.localScale = new Vector3(1.61f, 1.633f, 1.0f);
            // Deactivating the holder first guarantees it goes through a new activation even if it
            // was already active.
            if (m_kAnimation[i].activeSelf)
            {
                m_kAnimation[i].SetActive(false);
            }
            m_kAnimation[i].SetActive(true);
        }
        m_kSelectEffect.SetActive(false);
        ShowCardBack();
        m_bCardBackMoving = true;
        Invoke("EnableSelectClick", 1.0f);
    }

    void EnableSelectClick()
    {
        m_bCardBackMoving = false;
    }

    void OnEnableSelectClick()
    {
        isWaiting = false;
    }

    void HideCardBack()
    {
        for (int i = 0; i < m_kCardBackList.Length; i++)
        {
            m_kCardBackList[i].SetActive(false);
        }
    }

    void ShowCardBack()
    {
        for (int i = 0; i < m_kCardBackList.Length; i++)
        {
            m_kCardBackList[i].SetActive(true);
            m_kCardBackList[i].GetComponent<UITexCutoff>().SetPercent(1.0f);
        }
    }

    void OnSelectBgrClick(GameObject kGo)
    {
        if (isWaiting || m_bCardBackMoving)
        {
            return;
        }
        // A click on an object that is not one of the backs leaves isWaiting and the index
        // unchanged, but the clicker is still consulted.
        for (int i = 0; i < ShowCardNum; i++)
        {
            if (kGo == m_kCardBackList[i])
            {
                isWaiting = true;
                m_nCurSelectIndex = i;
                break;
            }
        }
        if (m_kClicker != null)
        {
            bool tRet = m_kClicker(kGo);
            // A rejection releases the wait, so the player can pick again. Acceptance only plays
            // the open sound. The result arrives later through LotteryCardsShow.
            if (!tRet)
            {
                isWaiting = false;
            }
            else
            {
                AudioPlayer.Instance().PlayExternal(AUDIO_TYPE.AT_NPC, "Audio/Lottery/open");
            }
        }
    }

    void ShowSelectResult()
    {
        for (int i = 0; i < m_kCardBackList.Length; i++)
        {
            m_kCardList[i].SetActive(true);
        }
        // Example: with slot 2 selected, x = 230 × 2 − 345 = 115, which matches CardPos[2]. The z
        // value of -10 places the effect in front of the cards.
        m_kSelectEffect.transform.localPosition = new Vector3(230 * m_nCurSelectIndex - 345, -10, -10);
        // The slot is copied because DelayCutOff runs 0.1 s later and resets its own copy to -1,
        // while m_nCurSelectIndex stays set for PrepareClick.
        m_nAniCardIndex = m_nCurSelectIndex;
        Invoke("DelayCutOff", 0.1f);
        _openEffect.SetActive(true);
        m_kSelectEffect.SetActive(true);
        Invoke("OnEnableSelectClick", 1.5f);
        Invoke("HideCardBack", 1.5f);
    }

    void DelayCutOff()
    {
        CancelInvoke("DelayCutOff");
        m_kCardBackList[m_nAniCardIndex].GetComponent<UITexCutoff>().PlayAnimation(1.0f);
        m_nAniCardIndex = -1;
    }

    void SetSelectCard(Card kCard)
    {
        if (m_nCurSelectIndex < 0 || m_nCurSelectIndex >= ShowCardNum)
        {
            return;
        }
        m_kCardList[m_nCurSelectIndex].GetComponent<UIRemoteCard>().SetReomoteCard(kCard, null, null, EBigCardDisplayType.DT_Big);
    }

    /// <summary>
    /// Fills every slot except the selected one from kCards in order, so kCards needs at least
    /// three entries. Example: with slot 1 selected, slots 0, 2 and 3 receive kCards[0], kCards[1]
    /// and kCards[2].
    /// </summary>
    void SetOtherCards(List<Card> kCards)
    {
        int i = 0;
        for (int j = 0; j < ShowCardNum; j++)
        {
            if (m_nCurSelectIndex == j)
            {
                continue;
            }
            m_kCardList[j].GetComponent<UIRemoteCard>().SetReomoteCard(kCards[i], null, null, EBigCardDisplayType.DT_Big);
            i++;
        }
    }

    void InitSingleCard()
    {
        // The handler is removed before it is added, so calling Init again leaves exactly one
        // subscription.
        UIEventListener.Get(m_kBtnPanelGeneral).onClick -= OnCardGeneralClick;
        UIEventListener.Get(m_kBtnPanelGeneral).onClick += OnCardGeneralClick;
        if (null == m_kRemoteCard)
        {
            m_kRemoteCard = UICardFactory.GetUIRemoteCard();
        }
        goChildBigCard = m_kRemoteCard.gameObject;
        if (!goChildBigCard.activeSelf)
        {
            goChildBigCard.SetActive(true);
        }
        UIManager.AddChild(m_kSingleCardPanel, goChildBigCard); 
        goChildBigCard.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        // Clicks on the large panel stay disabled until ShowCardCenter enables them after its
        // delay.
        m_bSingleCardBgrEnable = false;
    }

    void InitSingleCardShow(bool bNewCard)
    {
        m_bNewCard = bNewCard;
        if (m_bNewCard)
        {
            UIManager.AddChild(m_kSpriteBigCardNew, goChildBigCard);
        }
        else
        {
            UIManager.AddChild(m_kSpriteBigCardNormal, goChildBigCard);
        }
        goChildBigCard.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        DisableSingleCardBgrClick();
    }

    void OnCardGeneralClick(GameObject btn)
    {
        if (!m_bSingleCardBgrEnable)
        {
            return;
        }
        m_kSingleCardPanel.SetActive(false);
        DoFinishDealer();
    }

    void EnableSingleCardBgrClick()
    {
        m_bSingleCardBgrEnable = true;
    }

    void DisableSingleCardBgrClick()
    {
        m_bSingleCardBgrEnable = false;
    }

    void PlayCardSound(int nId)
    {
        CSVCard.Item csvItem = CSVCard.Instance().GetItem(nId);
        if (null == csvItem)
        {
            return;
        }
        // Only cards with quality 4 play their skill voice when revealed.
        if (csvItem.nQuality == 4)
        {
            AudioPlayer.Instance().Play(AUDIO_TYPE.AT_CARD, csvItem.strSkillVoice);
        }
    }

    void ShowCardCenter(Card newCard, bool bNew)
    {
        InitSingleCardShow(bNew);
        m_kSingleCardPanel.SetActive(true);
        UILabel kUIlabel = m_kLabelName.GetComponent<UILabel>();
        // Quality() is treated as 1-based. For example, quality 1 reads element 0 of the quality
        // name array.
        kUIlabel.text = ConstString.Get + UTF8String.ms_arrCardQuality[newCard.Quality() - 1] + " "
            + newCard.Name().ToString();
        if (m_bNewCard)
        {
            m_kRemoteCard.SetReomoteCard(newCard, null, null, EBigCardDisplayType.DT_Big);
            int nNum = Singleton<SYSCardSystem>.Instance().CollectCount();
            float fvalue = Singleton<SYSCardSystem>.Instance().GetCardCollectPercent() * 100;
            // Previews the collection total as if this card were already recorded. If it is not
            // yet collected, the count gains 1 and the percent gains 100 divided by the number of
            // CSV cards. Example: with 200 cards, the percent rises by 0.5.
            if (!Singleton<SYSCardSystem>.Instance().Collected(newCard.GetCsvId()))
            {
                nNum += 1;
                fvalue += 100f / CSVCard.Instance().m_kItems.Count;
            }
            UILabel kCardCollect = m_kLabel1.GetComponent<UILabel>();
            if (null != kCardCollect)
            {
                kCardCollect.text = ConstString.CardCollect + nNum + ConstString.Piece;
            }
            UILabel kCardCollectPercent = m_kLabel2.GetComponent<UILabel>();
            if (null != kCardCollectPercent)
            {
                kCardCollectPercent.text = string.Format(ConstString.Label2TextFormat, ConstString.CardCollectPercent, fvalue.ToString("f2"));
            }
        }
        else
        {
            m_kRemoteCard.SetReomoteCard(newCard, null, null, EBigCardDisplayType.DT_Big);
        }
        if (m_bNewCard)
        {
            m_kSpriteNewTxt.SetActive(true);
            m_kCardDetail.SetActive(true);
        }
        else
        {
            m_kSpriteNewTxt.SetActive(false);
            m_kCardDetail.SetActive(false);
        }
        // The delay keeps the click that triggered the draw from closing the panel immediately.
        Invoke("EnableSingleCardBgrClick", 1.5f);
    }

    void ShowLotteryResult(Card realCard, List<Card> lieCards, bool bShowGotCard, bool bGotCard)
    {
        m_kRealCard = realCard;
        m_bShowGotCard = bShowGotCard;
        m_bGotCard = bGotCard;
        // In single-card mode no slot is filled and no reveal animation runs. Only the delayed
        // ShowSingleCard step below happens.
        if (!m_bSingleCardShowMode)
        {
            SetSelectCard(realCard);
            SetOtherCards(lieCards);
            ShowSelectResult();
        }

        Invoke("ShowSingleCard", 1.5f);
    }

    void ShowSingleCard()
    {
        if (m_kRealCard != null)
        {
            PlayCardSound(m_kRealCard.GetCsvId());
        }

        // The large panel appears when the caller asks to show an already-owned card, or when the
        // card is new (bGotCard false). Otherwise the finish delegate is called directly. The card
        // counts as "new" exactly when bGotCard is false.
        if (m_bShowGotCard || !m_bGotCard)
        {
            ShowCardCenter(m_kRealCard, !m_bGotCard);
        }
        else
        {
            DoFinishDealer();
        }
    }

    void DoFinishDealer()
    {
        if (m_kFinishDealer != null)
        {
            m_kFinishDealer();
        }
    }

    /// <summary>
    /// Must be called before TurnBackCards or LotteryCardsShow, because those rely on the arrays
    /// and the large card that this method sets up. InitSingleCard runs in both modes.
    /// </summary>
    public void Init(bool singlecard)
    {
        m_bSingleCardShowMode = singlecard;

        if (!m_bSingleCardShowMode)
        {
            CreateBigCard();
            PrepareClick();
        }
        else
        {
            m_kSelectPanel.SetActive(false);
        }

        InitSingleCard();
    }

    public void AddToPanel(GameObject panel)
    {
        UIManager.AddChild(panel, gameObject);
    }

    public void TurnBackCards()
    {
        PrepareClick();
    }

    public void SetClicker(OnClick clicker)
    {
        m_kClicker = clicker;
    }

    public void SetFinishDealer(Dealer dealer)
    {
        m_kFinishDealer = dealer;
    }

    public void LotteryCardsShow(Card realCard, List<Card> lieCards, bool bShowGotCard,
        bool bGotCard)
    {
        ShowLotteryResult(realCard, lieCards, bShowGotCard, bGotCard);
    }
}
