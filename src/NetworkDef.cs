/// <summary>
/// Sizes and timings of the game server link. A frame's length is a signed 16-bit number, so one
/// frame is at most 32767 bytes; the buffers hold two of them so a read that ends inside a second
/// frame still fits.
/// </summary>
public class NetworkDef
{
    public const int ms_nBufferSize = 65536;

    /// <summary>
    /// Seconds without a send after which NetConnector sends a header-only heartbeat frame.
    /// </summary>
    public const float ms_fHeartBeatTime = 30.0f;
}
