/// <summary>
/// Season stages of the nation war, as the server numbers them (the stage id of the country data).
/// CC_STAGE_END is the stage after the final rewards, shown as the post-war stage.
/// </summary>
public enum CCState
{
    CC_T_STA_IDLE = 0,
    CC_T_STA_PRE = 1,
    CC_T_STA_BATTLE = 2,
    CC_T_STA_POST = 3,
    CC_STAGE_END = CC_T_STA_POST,
}
