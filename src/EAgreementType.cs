/// <summary>
/// Three agreement kinds are numbered 0 to 2: EAT_Chinese, EAT_Korea and EAT_Japan.
/// </summary>
public enum EAgreementType
{
	EAT_Chinese,
	EAT_Korea,
	EAT_Japan
}
