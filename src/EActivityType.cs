/// <summary>
/// Kinds of activities (the activity table's nType and the server's activity type). The names
/// without the EAT_ prefix, and the EAT_ACT_ ones, are other names for the same kinds.
/// </summary>
public enum EActivityType
{
    EAT_LotteryCard = 1,
    EAT_AdGoldCard = 2,
    EAT_LotteryStone = 3,
    EAT_YellowBattleActive = 4,
    EAT_LoginReward = 5,
    EAT_Advertisement = 6,
    EAT_FriendInvite = 7,
    EAT_ExtraReward = 8,
    EAT_Accumulation = 9,
    EAT_FirstRechargeBack = 10,
    EAT_NormalRechargeBack = 11,
    EAT_FirstRecharge = 12,
    EAT_FacebookInviteFriend = 13,
    EAT_URL = 14,
    EAT_LunaCard = 15,
    EAT_RichCard = 16,
    EAT_TeamBattle = 17,
    EAT_ResProduce = 18,
    EAT_ChallengeActive = 19,
    EAT_EquipmentActive = 20,
    ExtraReward = EAT_ExtraReward,
    Accumulation = EAT_Accumulation,
    EAT_ACT_EXTRA_REWARD = EAT_ExtraReward,
    EAT_ACT_ACCUNMULATE = EAT_Accumulation,
    YB = EAT_YellowBattleActive,
    EST_ResProduce = EAT_ResProduce,
}
