/// <summary>
/// One cooperation of a commander card: followers of group nCoopID get the bonus share
/// fCoopBonus; strCoopName names the cooperation.
/// </summary>
public class CoopInfo
{
    public int nCoopID = 0;
    public float fCoopBonus = 0f;
    public string strCoopName = string.Empty;
}
