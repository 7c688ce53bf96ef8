/// <summary>
/// Game events the store waits for (EGameEvent numbers).
/// </summary>
public enum OperateEvent
{
    OPERATE_REDEEM = (int)EGameEvent.GE_ShopRedeem,
}
