/// <summary>
/// Control modes are CM_CONTRL 0, CM_AUTO 1 and CM_RECORD 2.
/// </summary>
public enum EControlMode
{
	CM_CONTRL,
	CM_AUTO,
	CM_RECORD
}
