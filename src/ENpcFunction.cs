/// <summary>
/// Internal NPC functions are ENF_Shop 1, ENF_Rank 2 and ENF_Robot 3.
/// </summary>
internal enum ENpcFunction
{
	ENF_Shop = 1,
	ENF_Rank,
	ENF_Robot
}
