/// <summary>
/// There are two creation results: CCR_OK is 0 and CCR_NameAlreadyExisted is 1.
/// </summary>
public enum ECreateCharResult
{
	CCR_OK,
	CCR_NameAlreadyExisted
}
