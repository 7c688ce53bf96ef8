/// <summary>
/// Which of the card's abilities a skill's extra effect scales with (SkillItem.nExType): the ability itself, or a fixed share of it.
/// </summary>
public enum ECardAbilityExType
{
    CAE_Wuli = 1,
    CAE_Zhili = 2,
    CAE_Bingli = 3,
    CAE_Wuli_Fix = 4,
    CAE_Zhili_Fix = 5,
    CAE_Bingli_Fix = 6,
}
