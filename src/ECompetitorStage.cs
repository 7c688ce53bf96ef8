/// <summary>
/// Competitor stages are numbered 1 to 7 in listed order, and ECOMP_STAGE_NOT_OPEN is set to 0.
/// </summary>
public enum ECompetitorStage
{
	ECOMP_STAGE_WAIT_OPEN = 1,
	ECOMP_STAGE_OPENED,
	ECOMP_STAGE_WAIT_BUILD_TEAM,
	ECOMP_STAGE_BUILD_TEAM,
	ECOMP_STAGE_WAIT_CUPTEAM,
	ECOMP_STAGE_CUPTEAM,
	ECOMP_STAGE_WAIT_REGISTER,
	ECOMP_STAGE_NOT_OPEN = 0
}
