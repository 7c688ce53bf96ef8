/// <summary>
/// Configures the SDK bridge with Japan Google Play data and reports which optional features are
/// present. CallSdkMethodReturnBool and CallSdkMethod map SdkExtensionMethod values to named native
/// calls through _CallSdkApiReturnBool and _CallSdkApi, passing on the first one or three
/// arguments. Unmatched values return false or do nothing.
/// </summary>
public class SdkInterface : AndroidSdkInterfaceBase<SdkInterface>
{
    public SdkInterface()
    {
        // AssetLoader reads this Data to decide whether to track the names of loaded objects.
        Data = new JapanSdkData(SdkSource.SelteNor_Japan_GooglePlay, SdkSource.SelteNor_Japan_GooglePlay);
    }

    public override bool HasObb()
    {
        return true;
    }

    public override bool HasForum()
    {
        return true;
    }

    public override void ShowForum()
    {
    }

    public override bool HasLogoutInPlayerCenterView()
    {
        return false;
    }

    public override bool HasDoSomething2()
    {
        return false;
    }

    public override bool HasDoSomething1()
    {
        return true;
    }

    public override bool HasDoSomething4()
    {
        return true;
    }

    public override bool HasDoSomething5()
    {
        return true;
    }

    public override bool HasDoSomething6()
    {
        return true;
    }

    public override bool CallSdkMethodReturnBool(SdkExtensionMethod methodName, params object[] args)
    {
        // HasGoogleService is answered here without a native call.
        if (methodName == SdkExtensionMethod.HasGoogleService)
        {
            return true;
        }
        if (methodName == SdkExtensionMethod.IsGoogleServiceAvailable)
        {
            return this._CallSdkApiReturnBool("SdkGoogleServiceAvailable", new object[0]);
        }
        // The short-circuit means the native call and the args[0] read happen only for
        // UnlockAchievement, so callers must pass at least one argument in that case.
        return methodName == SdkExtensionMethod.UnlockAchievement && this._CallSdkApiReturnBool("SdkUnlockAchievement", new object[]
        {
            args[0]
        });
    }

    public override void CallSdkMethod(SdkExtensionMethod methodName, params object[] args)
    {
        if (methodName == SdkExtensionMethod.GooglePlusLogin)
        {
            this._CallSdkApi("SdkGooglePlusLogin", new object[0]);
        }
        else if (methodName == SdkExtensionMethod.DisplayAchievement)
        {
            this._CallSdkApi("SdkDisplayAchievement", new object[0]);
        }
        else if (methodName == SdkExtensionMethod.SdkInheritInput)
        {
            // Both inherit calls need at least three arguments, passed on in order.
            this._CallSdkApi("SdkInheritInput", new object[]
            {
                args[0],
                args[1],
                args[2]
            });
        }
        else if (methodName == SdkExtensionMethod.SdkInheritSet)
        {
            this._CallSdkApi("SdkInheritSet", new object[]
            {
                args[0],
                args[1],
                args[2]
            });
        }
    }
}
