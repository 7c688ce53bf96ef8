/// <summary>
/// States of the battle effect machine (BattleEffectController): the normal view, the opening
/// show, a skill cast and its description, a duel's start and end, a general's death, and the
/// backstage view while the closing dialogue runs.
/// </summary>
public enum BattleEffectStateId
{
    NORMAL,
    OPENING_SHOW,
    SKILL_CAST,
    SKILL_DESCRIPTION,
    PKStart,
    PKEnd,
    DEATH,
    BACKSTAGE,
}
