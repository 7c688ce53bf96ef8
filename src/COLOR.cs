/// <summary>
/// Colour codes put before label text.
/// </summary>
public static class COLOR
{
    public const string ms_colorBlue = "[3399FF]";
}
