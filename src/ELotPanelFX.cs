/// <summary>
/// Panel effect kinds run 0 to 6, from ELPFX_None to ELPFX_LuckButton.
/// </summary>
public enum ELotPanelFX
{
	ELPFX_None,
	ELPFX_Lottery,
	ELPFX_EnterLuck,
	ELPFX_Multi,
	ELPFX_GoldPoint,
	ELPFX_SilverPoint,
	ELPFX_LuckButton
}
