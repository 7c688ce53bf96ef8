/// <summary>
/// Activity shown only until the first recharge is recorded, and joining it opens the shop screen.
/// </summary>
public class SYSAcivityFirstRecharge : SYSAcivityBase
{
	private bool m_bGot;

	public override bool IsOpen()
	{
		this.m_bGot = SYSInfoSystem.Instance().GetFirstRecharge();
		return !this.m_bGot && base.IsOpen();
	}

	public override bool JoinIn()
	{
		Singleton<UIManager>.Instance().ShowUI(FULLSCREENUI.UI_SHOP, -1, -1);
		return true;
	}
}
