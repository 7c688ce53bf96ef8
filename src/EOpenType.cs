/// <summary>
/// Features by their system limit index (CSVSystemLimit): the magic weapon suit.
/// </summary>
public enum EOpenType
{
    EOT_MAGICSUIT = (int)ELimitIndex.LI_Weapon,
}
