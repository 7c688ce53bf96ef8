/// <summary>
/// The character avatars a player can pick (the avatar id, 0 on).
/// </summary>
public enum E_AVALIABLE_CHARACTER
{
    EAC_Male1 = 0,
    EAC_Male2 = 1,
    EAC_Male3 = 2,
    EAC_Female1 = 3,
    EAC_Female2 = 4,
    EAC_Female3 = 5,
}
