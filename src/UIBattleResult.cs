/*
 * Shows the win or lose panel with a five-star breakdown, and lets the OK button close the result
 * only after a short wait. ShowResult builds the star list, Start wires up the button, and Update
 * counts the time that the button check uses.
 */
using System.Collections.Generic;
using UnityEngine;


public class UIBattleResult : MonoBehaviour
{
    public UnityEngine.GameObject m_kPanelWin;
    public UnityEngine.GameObject m_kPanelLose;
    public UnityEngine.GameObject m_kBtnOKWin;
    public UISprite[] m_kWinStars = new UISprite[5];
    public UISprite[] m_kLoseStars = new UISprite[5];

    private float m_fTick = 0f;

    void Start()
    {
        UIEventListener.Get(m_kBtnOKWin).onClick += OnBtnClick;
    }

    void Update()
    {
        m_fTick += Time.deltaTime;
    }

    public void ShowResult(bool bWin, int nStars, int nTroopScore, int nMiliScore)
    {
        for (int i = 0; i < 5; ++i)
        {
            m_kWinStars[i].gameObject.SetActive(false);
            m_kLoseStars[i].gameObject.SetActive(false);
        }

        List<bool> starList = new List<bool>();
        if (bWin)
        {
            m_kPanelWin.SetActive(true);
            m_kPanelLose.SetActive(false);

            starList.Add(true);
            // After the win star, slots 1 and 2 show the troop score filled from the right, and
            // slots 3 and 4 show the other score filled from the left; scores of 1 and 2 give
            // [true, false, true, true, true]. Scores from 0 to 2 keep the list at five entries.
            for (int i = 0; i < 2 - nTroopScore; ++i)
            {
                starList.Add(false);
            }
            for (int i = 2 - nTroopScore; i < 2; ++i)
            {
                starList.Add(true);
            }
            for (int i = 0; i < nMiliScore; ++i )
            {
                starList.Add(true);
            }
            for (int i = nMiliScore; i < 2; ++i )
            {
                starList.Add(false);
            }
            Game.Instance().GetBattlefield().GetAudioLogic().PlayVictory();
        }
        else
        {
            m_kPanelWin.SetActive(false);
            m_kPanelLose.SetActive(true);
            for (int i = 0; i < 5; ++i)
            {
                starList.Add(false);
            }
        }

        for (int i = 0; i < starList.Count; ++i)
        {
            if (starList[i])
            {
                m_kWinStars[i].gameObject.SetActive(true);
            }
            else
            {
                m_kLoseStars[i].gameObject.SetActive(true);
            }
        }
    }

    void OnBtnClick(GameObject kGO)
    {
        // Clicks within the first three seconds after the component starts updating are ignored.
        if (m_fTick > 3f)
        {
            MessageHelper.Broadcast(MessageName.MN_BattleResultUIClose);
        }
    }
}
