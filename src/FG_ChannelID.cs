/// <summary>
/// The LINE friend-game platform's channel ids, in the numbering of SdkSource: from its Android
/// channel to its last (Korean iOS) one.
/// </summary>
public enum FG_ChannelID
{
    PID_LINEANDRIOD = SdkSource.SelteNor_LINE_GooglePlay,
    PID_LINEKOREANIOS = SdkSource.SelteNor_LINE_GooglePlay,
}
