/// <summary>
/// Growth kinds are grouped by hundreds: ranges are 1 and 2 and damage is 100 to 102. Buffs run 200
/// to 209, each followed by its LifeRound member, for example EG_EffectBuffForce 200 and
/// EG_EffectBuffForceLifeRound 201. Ability LifeRounds are 300 to 303, battle is 400, create is 500
/// to 506 and cure is 600 to 602.
/// </summary>
public enum EEquipGrowth
{
	EG_TriggerRange = 1,
	EG_EffectRange,
	EG_EffectOnceDamage = 100,
	EG_EffectLastedDamage,
	EG_EffectLastedDamageLifeRound,
	EG_EffectBuffForce = 200,
	EG_EffectBuffForceLifeRound,
	EG_EffectBuffIntel,
	EG_EffectBuffIntelLifeRound,
	EG_EffectBuffTroops,
	EG_EffectBuffTroopsLifeRound,
	EG_EffectBuffCure,
	EG_EffectBuffCureLifeRound,
	EG_EffectBuffSpeed,
	EG_EffectBuffSpeedLifeRound,
	EG_EffectAbilityCantSkillLifeRound = 300,
	EG_EffectAbilityCantMoveLifeRound,
	EG_EffectAbilityCantBeAttackLifeRound,
	EG_EffectAbilityCantBeSkillLifeRound,
	EG_EffectBattleMore = 400,
	EG_EffectCreateForce = 500,
	EG_EffectCreateIntel,
	EG_EffectCreateTroops,
	EG_EffectCreateAttackRange,
	EG_EffectCreateSpeed,
	EG_EffectCreateAbility,
	EG_EffectCreateMility,
	EG_EffectOnceCure = 600,
	EG_EffectLastedCure,
	EG_EffectLastedCureLifeRound
}
