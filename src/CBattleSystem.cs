/// <summary>
/// The guild war's status as its stage numbers give it (the same numbers as EStageType).
/// </summary>
public class CBattleSystem
{
	public enum enWarStatus
	{
		enGS_Declare = 1,
		enGS_Fight = 2,
		enGS_End = 3
	}
}
