/// <summary>
/// There are two operations: EOT_Upgrade is 1 and EOT_Descompose is 2.
/// </summary>
public enum EOperationType
{
	EOT_Upgrade = 1,
	EOT_Descompose
}
