/*
 * Boss death state whose Enter and Update only call the shared unit death behavior.
 */
using UnityEngine;

public class BOSSFSMStateDeath : UnitFSMStateDeath
{

	public BOSSFSMStateDeath(StateID eID, FSMControl kControl) : base(eID, kControl)
	{
	}
	
	public override void Enter()
	{
		base.Enter();
	}
	
	public override void Update(float fDelta)
	{
		base.Update(fDelta);
  	}
	
}
