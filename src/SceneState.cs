/// <summary>
/// Bounds of the scenes (ELevel) in which background downloads pause: from the barracks up to,
/// not including, the guild scenes, that is the barracks and the battlefields.
/// </summary>
public class SceneState
{
    public const ELevel armory = ELevel.LVL_Junying;
    public const ELevel warchessfight = ELevel.LVL_Guild_Day;
}
