using System.Collections.Generic;
using System.Reflection;
using sanguoprotocol;
using UnityEngine;

/// <summary>
/// The player's data as the start's login sends it (stubs/GameServer/scenarios/start.json): the
/// card, troop and tech tests wait for it after the login, and put it back when they have changed
/// it, so that the next test finds the player as the start left it.
/// </summary>
public static class PlayerStart
{
    /// <summary>
    /// Logs in and runs frames until the cards, troops and soldier tech of the login are in the
    /// systems that keep them.
    /// </summary>
    public static void Enter(GameRun kRun)
    {
        Prefab<UIBaffle>("UI/UI_BAFFLE_Prefab");
        Prefab<UIMessageBox>("UI/UI_MessageBox_Prefab");
        kRun.Login();
        kRun.RunUntil(delegate()
        {
            return SYSCardSystem.Instance().FindOneCard(3) != null
                && SYSBuduiSystem.Instance().GetTroopData(SYSBuduiSystem.Instance().GetUsingPlan()) != null
                && PlayerData.Instance().GetDataObject<SCDataSoldiresTech>(DataTypeIndex.DTI_Tech) != null;
        });
    }

    /// <summary>
    /// A prefab the systems of these jobs load themselves, as a test makes it (prefabs are engine
    /// assets and are not here): the blank object Resources gives for the path, with the script on
    /// it and, for each of its public object fields, a child object with the widget the field asks
    /// for. The systems show the wait overlay (UIBaffle) while a request waits for its answer, and
    /// the player's notices in the message box (UIMessageBox).
    /// </summary>
    public static GameObject Prefab<T>(string strPath) where T : MonoBehaviour
    {
        GameObject kPrefab = (GameObject)Resources.Load(strPath);
        if (kPrefab.GetComponent<T>() != null)
        {
            return kPrefab;
        }
        kPrefab.SetActive(false);
        T kScript = kPrefab.AddComponent<T>();
        foreach (FieldInfo kField in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            bool bObject = kField.FieldType == typeof(GameObject);
            bool bWidget = typeof(Component).IsAssignableFrom(kField.FieldType) && !kField.FieldType.IsAbstract;
            if (!bObject && !bWidget)
            {
                continue;
            }
            GameObject kChild = new GameObject(kField.Name);
            kChild.transform.parent = kPrefab.transform;
            kField.SetValue(kScript, bObject ? (object)kChild : kChild.AddComponent(kField.FieldType));
        }
        kPrefab.SetActive(true);
        return kPrefab;
    }

    /// <summary>
    /// The server sends again the login's message of this type (the cards, the troops, the tech,
    /// the assets), and the frames run until the client has taken it in.
    /// </summary>
    public static void Restore(GameRun kRun, ProtocolType eType)
    {
        foreach (ScenarioReply kReply in kRun.Scenario.m_kOn[(int)ProtocolType.N_CS_LOGIN])
        {
            if (kReply.m_nType == (int)eType)
            {
                Push(kRun, eType, kRun.Scenario.Build(kReply, null));
            }
        }
    }

    /// <summary>
    /// The server sends the player's data of this type (cards, troops, tech or assets), and the
    /// frames run until the client has taken it in.
    /// </summary>
    public static void Push(GameRun kRun, ProtocolType eType, object kMessage)
    {
        DataTypeIndex eIndex = DataIndex(eType);
        int nFlag = PlayerData.Instance().GetDataDirtyFlag(eIndex);
        kRun.Server.Push((int)eType, kMessage);
        kRun.RunUntil(delegate() { return PlayerData.Instance().GetDataDirtyFlag(eIndex) != nFlag; });
        // the card and troop systems copy the data on their next update
        kRun.Frames(2);
    }

    static DataTypeIndex DataIndex(ProtocolType eType)
    {
        switch (eType)
        {
            case ProtocolType.SC_MYCARDS:
                return DataTypeIndex.DTI_Card;
            case ProtocolType.SC_TROOPS:
                return DataTypeIndex.DTI_Troops;
            case ProtocolType.SC_SOLDIRES:
                return DataTypeIndex.DTI_Tech;
        }
        return DataTypeIndex.DTI_Base_Assets;
    }

    /// <summary>
    /// A card event as the server sends it (SC_GAME_EVENT of type GE_Card): the operation, the
    /// card's guid, table id, level and advance level, then a stone index and value.
    /// </summary>
    public static GameEvent CardEvent(ECardOperation eOperation, int nGuid, int nCsvId, int nLevel, int nAdvLevel, int nIndex, int nValue)
    {
        GameEvent kEvent = new GameEvent();
        kEvent.eventtype = (int)ProtocolType.SC_CARD_EVENT;
        kEvent.intparam = new List<int>(new int[] { (int)eOperation, nGuid, nCsvId, nLevel, nAdvLevel, nIndex, nValue });
        return kEvent;
    }

    /// <summary>
    /// One card as the server lists it.
    /// </summary>
    public static OneCard OneCard(int nGuid, int nCsvId, int nLevel, int nAdvLevel)
    {
        OneCard kCard = new OneCard();
        kCard.guid = nGuid;
        kCard.cardID = nCsvId;
        kCard.caredLevel = nLevel;
        kCard.cardAdvLevel = nAdvLevel;
        kCard.arrStoneLevel = new List<int>(new int[] { 0, 0, 0, 0 });
        kCard.arrStoneStar = new List<int>(new int[] { 0, 0, 0, 0 });
        kCard.juexingTalent = new List<int>();
        return kCard;
    }
}
