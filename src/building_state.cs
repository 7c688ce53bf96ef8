/// <summary>
/// Building states numbered 0 to 2, so the default value is BUILDING_IDLE.
/// </summary>
internal enum building_state
{
    BUILDING_IDLE,
    BUILDING_BATTLING,
    BUILDING_CONQUERING
}
