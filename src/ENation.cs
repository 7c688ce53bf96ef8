/// <summary>
/// Nations are numbered 1 to 4: N_Wei, N_Shu, N_Wu and N_Other, so 0 names none.
/// </summary>
public enum ENation
{
	N_Wei = 1,
	N_Shu,
	N_Wu,
	N_Other
}
