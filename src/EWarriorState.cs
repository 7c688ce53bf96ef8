/// <summary>
/// A card's standing (shown on the small card) and the guild war warrior's out state.
/// </summary>
public enum EWarriorState
{
    E_WarriorState_Normal = 0,
    E_WarriorState_Disgrace = 1,
    E_WarriorState_Noble = 2,
    EWS_Out = 3,
}
