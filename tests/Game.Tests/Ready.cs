using Xunit;

public static class Ready
{
    /// <summary>
    /// The player in the city with all the data the login brings (the login's answers go on
    /// arriving after the city has loaded; the friend asset comes last).
    /// </summary>
    public static void InTheCity(GameRun kRun)
    {
        kRun.Login();
        Assert.True(kRun.RunUntil(delegate() { return PlayerData.Instance().GetDataObject(DataTypeIndex.DTI_FriendAsset) != null; }), "the login's data did not all arrive");
    }
}
