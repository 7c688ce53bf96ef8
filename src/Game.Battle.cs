/// <summary>
/// The battle scene's part of Game: the battlefield of the battle scene registers itself here when
/// it starts and leaves when it is destroyed (SYSBattleSystem puts it in the scene once a battle
/// scene has loaded).
/// </summary>
public partial class Game
{
    public void SetBattlefield(Battlefield kBattlefield)
    {
        m_kBattlefield = kBattlefield;
    }
}
