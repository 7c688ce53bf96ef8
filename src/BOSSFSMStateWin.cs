/*
 * Win state for the boss. Entry starts the idle1 clip and logs before running the shared win
 * entry.
 */
using UnityEngine;

public class BOSSFSMStateWin : UnitFSMStateWin
{
	public BOSSFSMStateWin(StateID eID, FSMControl kControl) : base(eID, kControl)
	{
	}
	
	public override void Enter()
	{
		Unit kUnit = (Unit)m_kControl;
		kUnit.PlayAnim("idle1", false);
		Debug.Log("-----------------boss enter win------------");
		base.Enter();
	}			
}
