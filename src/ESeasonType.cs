/// <summary>
/// Season selector numbered from 1, so a zero default names neither season.
/// </summary>
public enum ESeasonType
{
    EST_ThisSeason = 1,
    EST_LastSeason = 2
}
