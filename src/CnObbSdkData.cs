/// <summary>
/// Reuses every CnAndroidSdkData endpoint unchanged, adding nothing of its own.
/// </summary>
internal class CnObbSdkData : CnAndroidSdkData
{
	public CnObbSdkData(SdkSource channelType, SdkSource sdkType) : base(channelType, sdkType)
	{
	}
}
