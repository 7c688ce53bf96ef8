/// <summary>
/// One resource package (UAB) of a list: its version, size, checksums, download priority, and
/// whether it has been downloaded (1) or waits for its date (0).
/// </summary>
public class UabVersionInfo
{
    public int Version;
    public long Size;
    public string MD5 = string.Empty;
    public string SrcMD5 = string.Empty;
    public int Priority;
    public int IsDownLoad = 1;
}
