/// <summary>
/// Stages of a nation-war season.
/// </summary>
public enum ECCStage
{
    PracticeStart = 1,
    TestStart = 2,
    PlayOff = 3,
}
