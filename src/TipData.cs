/// <summary>
/// One way to get an item, as the item tip lists it (SYSInfoSystem): its name, icon and text, the
/// screen it leads to with that screen's two parameters, the system that has to be open for it
/// and whether it is.
/// </summary>
public class TipData
{
    public string strName = string.Empty;
    public string strIcon = string.Empty;
    public string strDesc = string.Empty;
    public int nSourceId = 0;
    public int nLimitSys = 0;
    public FULLSCREENUI uiType = FULLSCREENUI.UI_NONE;
    public int nParam1 = -1;
    public int nParam2 = -1;
    public bool bLimitSysOpened = true;
}
