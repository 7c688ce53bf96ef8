/// <summary>
/// 战争大擂台(国战)状态机
/// </summary>
public class CupCountryStateManager : FSMControl
{
	/// <summary>
	/// Registers show-around as the default state, plus fighting and finish. Each state's
	/// CheckTransitions returns the next id, so the order runs show-around, fighting, finish.
	/// </summary>
	public CupCountryStateManager()
	{
		CupCountryStateShowAround showAround = new CupCountryStateShowAround( StateID.CC_BT_SID_SHOW_AROUND, this );
		m_kMachine.AddState( showAround );
		m_kMachine.SetDefaultState( showAround );

		CupCountryStateFighting fight = new CupCountryStateFighting( StateID.CC_BT_SID_FIGHTING, this );
		m_kMachine.AddState( fight );

		CupCountryStateExit exit = new CupCountryStateExit( StateID.CC_BT_SID_FINISH, this );
		m_kMachine.AddState( exit );
	}
	
	public void Update( float fDelta )
	{
		m_kMachine.UpdateMachine( fDelta );
	}
}
