/*
 * Shows one button in the formation screen's row of tactic choices. SetData places the button by
 * slot and resolves the slot to a tactic ID for the soldier type. It shows the button only if that
 * tactic is open, fills the name and icon, marks it if it is the troop's current tactic, and plays
 * the slide-in tween. Every instance listens to MN_ZhanfaSelect and lights its marker only when
 * the broadcast index equals its own slot.
 */
using UnityEngine;
using sanguoprotocol;

public class UIBuzhenZhanfaItem : MonoBehaviour
{
    public GameObject m_kTexBg;
    public UILabel m_kLabName;
    public UITexture m_kTexZhanfaIcon;

    public TweenPosition tweenPos;

    public GameObject m_kSelectObj;
	void Awake()
	{
		MessageHelper.AddListener<int>(MessageName.MN_ZhanfaSelect, SetSelected);

		// For these three languages, the background and the selection marker are made 10 units
		// taller in scale, once in Awake.
		switch (Singleton<SdkInterface>.Instance ().Data.Language) {
		case	RegionLanguage.Thailand:
		case	RegionLanguage.English:
		case 	RegionLanguage.Vietnam:
			m_kTexBg.transform.localScale 		+= new Vector3 (0.0f, 10f, 0.0f);
			m_kSelectObj.transform.localScale	+= new Vector3 (0.0f, 10f, 0.0f);;
			break;
		}
	}

    void OnDestroy()
    {
        MessageHelper.RemoveListener<int>(MessageName.MN_ZhanfaSelect, SetSelected);
    }

    int m_nType;
    int m_nIndex;

    public void SetData(int nSoldireId, int nIndex, int nTroopIndex, EBattleType eBattleType = EBattleType.EBT_None, int nGroupIndex = 0)
    {
        // Starts hidden, so the early returns below leave the button hidden when the soldier row
        // is missing or the slot exceeds its tactic list.
        gameObject.SetActive(false);
		tweenPos.Reset ();

        m_nType = nSoldireId;
        m_nIndex = nIndex;
		// Slots step 155 units right from -235, so slot 2 sits at x 75. The tween then rises 205
		// units from there.
		gameObject.transform.localPosition = new Vector3 (-235 + m_nIndex * 155, -435.0f, -2.0f);
		tweenPos.from = gameObject.transform.localPosition;
		tweenPos.to = tweenPos.from + new Vector3 (0, 205, 0);

        CSVSoldireTech.Item soldierItem = CSVSoldireTech.Instance().GetItem(m_nType);
        if (soldierItem == null)
        {
            return;
        }

        // The number of '|'-separated entries bounds the valid slots, e.g. "a|b" allows slots 0
        // and 1.
        string[] keys = soldierItem.strZhanFa.Split('|');
        if (m_nIndex >= keys.Length)
        {
            return;
        }

        int zhanfa = TechSystem.GetZhanfaID(nSoldireId, nIndex);
        gameObject.SetActive(TechSystem.IsOperationOpen(soldierItem.id, zhanfa));

        CSVZhanfa.Item zhanfaItem = CSVZhanfa.Instance().GetItem(zhanfa);
        if (zhanfaItem == null)
        {
            return;
        }

        m_kLabName.text = zhanfaItem.strOpName;
        RenderUtility.LoadUITexture(m_kTexZhanfaIcon, zhanfaItem.strTexName);

        int curZhanfa = 0;
        SCDataTroops.OneTroop many = new SCDataTroops.OneTroop();
        if (SYSBuduiSystem.IsBattleTroop(eBattleType))
        {
            WarriorDesc warriorDesc = SYSBuduiSystem.GetTroopWarrior(nTroopIndex, eBattleType, nGroupIndex);
            curZhanfa = warriorDesc.nZhanfa;
        }
        else
        {
            curZhanfa = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops).troops[nTroopIndex].zhanfa;
        }

        // The marker is on when this slot's tactic equals the troop's saved tactic.
        m_kSelectObj.SetActive(zhanfa == curZhanfa);

        tweenPos.Play(true);
    }

    public void SetSelected(int nIndex)
    {
        m_kSelectObj.SetActive(nIndex == m_nIndex);
    }
}
