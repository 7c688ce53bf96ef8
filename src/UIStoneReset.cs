/*
 * Shows what resetting a card's stones returns and costs, then sends the reset request. SetData
 * stores the guid and calls RefreshUI. RefreshUI fills five icons: four stone types plus card
 * soul. It converts a diamond cost into reel and diamond amounts and picks the confirm texture by
 * whether both can be paid. OnConfirm checks both amounts again and opens a confirm box, whose
 * confirm sends SmritiCard with CST_STONE_RETURN. Update closes the dialog whenever the
 * DTI_SmritiCard dirty flag changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIStoneReset : MonoBehaviour 
{
  public UIGrid m_kGrid;
  public UILabel m_kLabCost1;
  public UILabel m_kLabCost2;
  public GameObject m_kBtnClose;
  public GameObject m_kBtnConfirm;
  public UITexture  m_kTexConfirmBg;

  /// <summary>
  /// Stays INVALID_GUID until SetData; RefreshUI does nothing while it is unset.
  /// </summary>
  private int m_nGuid = SYSCardSystem.INVALID_GUID;
  private Card m_kCard;
  /// <summary>
  /// Set by GetSmritiReelDiamond in RefreshUI and read again by OnConfirm, so OnConfirm depends on
  /// RefreshUI having run.
  /// </summary>
  int m_nNeedSmriti;
  int m_nNeedDiamond;

  List<UIResIcon> m_kListGetRes = new List<UIResIcon>();

  /// <summary>
  /// A snapshot taken when the component is created; Update compares against it.
  /// </summary>
  private int m_nDirtyResult = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_SmritiCard);

	// Use this for initialization
	void Start () 
  {
    UIEventListener.Get(m_kBtnConfirm).onClick = OnConfirm;
    UIEventListener.Get(m_kBtnClose).onClick = OnClose;
	}
	
	// Update is called once per frame
	void Update () 
  {
    // Any change to the flag after the snapshot closes and destroys the dialog.
    int l_nDirty = PlayerData.Instance().GetDataDirtyFlag(DataTypeIndex.DTI_SmritiCard);

    if(l_nDirty != m_nDirtyResult)
    {
      m_nDirtyResult = l_nDirty;
      OnClose(null);
    }
	}

  public void SetData(int nGuid)
  {
    m_nGuid = nGuid;

    RefreshUI();
  }

  void RefreshUI()
  {
    if(m_nGuid == SYSCardSystem.INVALID_GUID)
    {
      return;
    }

    m_kCard = SYSCardSystem.Instance().FindOneCard(m_nGuid);

    // The icons are created only once; later refreshes reuse the same five.
    if(m_kListGetRes.Count == 0)
    {
      for(int i = 0; i < 5; i++)
      {
        UIResIcon l_kClass = SYSInfoSystem.Instance().GetResIcon();
        l_kClass.transform.parent = m_kGrid.gameObject.transform;
        l_kClass.transform.localPosition = new Vector3(0.0f, 0.0f, -3.0f);
        l_kClass.transform.localScale = new Vector3(0.65f, 0.65f, 1.0f);
        m_kListGetRes.Add(l_kClass);
      }
    }

    // Slots 0 to 3 are stones, mapped through GetStoneRewardTypeByIndex; slot 4 shows the card
    // soul amount.
    for(int i = 0; i < m_kListGetRes.Count; i++)
    {
      if(i < 4)
      {
        int l_nCount = 0;
        SYSCardSystem.GetStoneCountByStoneLevel(i, m_kCard.GetStoneLevel(i), m_kCard.GetStoneStar(i),  out l_nCount);

        if(l_nCount > 0)
        {
          m_kListGetRes[i].SetRes((int)GetStoneRewardTypeByIndex(i), 0, 0, l_nCount);
        }
        else
        {
          // A stone with a count of 0 has its icon hidden rather than shown empty.
          m_kListGetRes[i].gameObject.SetActive(false);
        }
      }
      else
      {
        m_kListGetRes[i].SetRes((int)ERewardType.RT_CardSoul, 0, 0, SYSCardSystem.Instance().GetStoneCostCardSoul(m_nGuid));
      }
    }

    // Asks the grid to lay out the icons again, so the hidden ones leave no gaps.
    m_kGrid.repositionNow = true;

    int l_nCostDiamond = 0;
    // First gets the total cost in diamonds, then splits it into a reel count and the remaining
    // diamonds.
    SYSCardSystem.GetSmritiNeedDiamond(m_kCard, 0, out l_nCostDiamond, ECardSmritiType.CST_STONE_RETURN);
    SYSCardSystem.Instance().GetSmritiReelDiamond(l_nCostDiamond, out m_nNeedSmriti, out m_nNeedDiamond);

    m_kLabCost1.text = SYSInfoSystem.Instance().GetNeedResourceNumStringFromat( m_nNeedSmriti, ERewardType.RT_SmritiReel, 0);
    
    m_kLabCost2.text = SYSInfoSystem.Instance().GetNeedResourceNumStringFromat(m_nNeedDiamond, ERewardType.RT_Money, 0);

    string l_strJinArgResult = SYSInfoSystem.Instance().CheckResource(m_nNeedSmriti, ERewardType.RT_SmritiReel, 0);

    string l_strResult = SYSInfoSystem.Instance().CheckResource(m_nNeedDiamond, ERewardType.RT_Money, 0);

    // CheckResource returns an empty string when the amount is affordable. If either result is
    // non-empty, the button uses texture variant 0; otherwise it uses variant 1.
    if(l_strJinArgResult != string.Empty || l_strResult != string.Empty)
    {
      string l_strButtonTex = UIManager.Instance().GetButtonTex(2, 0);
      
      RenderUtility.LoadUITexture(m_kTexConfirmBg, l_strButtonTex);
    }
    else
    {
      string l_strButtonTex = UIManager.Instance().GetButtonTex(2, 1);

      RenderUtility.LoadUITexture(m_kTexConfirmBg, l_strButtonTex);
    }
  }

  void OnConfirm(GameObject kGo)
  {
    // Checks reels and then diamonds, showing the first failure message and stopping there.
    string l_strResult = SYSInfoSystem.Instance().CheckResource(m_nNeedSmriti, ERewardType.RT_SmritiReel, 0);

    if(l_strResult != string.Empty)
    {
      SYSInfoSystem.Instance().AddUIMessageNotice(l_strResult);
      return;
    }

    l_strResult = SYSInfoSystem.Instance().CheckResource(m_nNeedDiamond, ERewardType.RT_Money, 0);

    if(l_strResult != string.Empty)
    {
      SYSInfoSystem.Instance().AddUIMessageNotice(l_strResult);
      return;
    }

    // The handlers are attached to the box returned for this notice.
    GameObject l_kPanle = UIManager.Instance().ShowConfirmAskUI(ConstString.UI_StoneResetNotice01);
    UIMessageBoxConfirm l_kUIMessageBoxConfirm = l_kPanle.GetComponent<UIMessageBoxConfirm>();
    l_kUIMessageBoxConfirm.m_eventOnConfirm += OnSmritiConfirm;//设置回调函数
    l_kUIMessageBoxConfirm.m_eventOnCancel += OnSmritiCancel;//设置回调函数
  }

  void OnSmritiConfirm()
  {
    // Does not close the dialog here; it closes when Update sees the dirty flag change.
    SYSCardSystem.Instance().SmritiCard(m_nGuid, 0, 1, (int)ECardSmritiType.CST_STONE_RETURN);
  }

  void OnSmritiCancel()
  {
    UIManager.Instance().OnCloseConfirmAskUI();
  }

  void OnClose(GameObject kGo)
  {
    // Tells UIManager the screen is closed, then destroys this GameObject.
    UIManager.Instance().CloseUI(FULLSCREENUI.UI_StoneReset);

    Destroy(gameObject);
  }

  /// <summary>
  /// Indices 0 to 3 map to the four stone reward types; any other index gives RT_None.
  /// </summary>
  ERewardType GetStoneRewardTypeByIndex(int nIndex)
  {
    switch(nIndex)
    {
      case 0:
        return ERewardType.RT_DragonStone;

      case 1:
        return ERewardType.RT_TigerStone;

      case 2:
        return ERewardType.RT_Rosefinch;

      case 3:
        return ERewardType.RT_Redtortoise;

      default:
        return ERewardType.RT_None;
    }
  }
}
