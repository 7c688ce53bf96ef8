/// <summary>
/// Text colour codes (NGUI's [rrggbb] markup) the tech screens put before a name.
/// </summary>
public class COLOR
{
    public static string ms_colorBlue = "[3399ff]";
}
