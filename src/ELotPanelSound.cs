/// <summary>
/// Panel sound kinds run 0 to 4, from ELPS_None to ELPS_MultiLot.
/// </summary>
public enum ELotPanelSound
{
	ELPS_None,
	ELPS_First,
	ELPS_Second,
	ELPS_Luck,
	ELPS_MultiLot
}
