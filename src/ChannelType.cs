/// <summary>
/// The friend platforms' channel numbers, in the numbering of SdkSource: LINE's channel begins at
/// SdkSource.SelteNor_LINE_GooglePlay.
/// </summary>
public enum ChannelType
{
    ChannelType_Line = SdkSource.SelteNor_LINE_GooglePlay,
}
