/// <summary>
/// 国战实例: where the nation-war battle's parts reach the battlefield of the running battle (it
/// registers itself when it starts and leaves when it is destroyed).
/// </summary>
public class CupCountryInstance : Singleton<CupCountryInstance>
{
    public CupCountryBattlefield BattleField { get; set; }
}
