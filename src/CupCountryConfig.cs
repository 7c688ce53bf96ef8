/*
 * Holds fixed battlefield bounds and timings plus static values shared across the battle. The
 * battlefield sets S_SIDE and resets the info flags and die times when it initializes, and it
 * reads S_IS_CITYWALL and the movement bounds to set up the camera.
 */
using UnityEngine;

public class CupCountryConfig
{
    public const float S_WALL_Z_CENTER_MIN = -24.0f;
    public const float S_WALL_Z_CENTER_MAX = 24.0f;
    public const float S_WALL_Z_MIN = -110.0f;
    public const float S_WALL_Z_MAX = 110.0f;
    public const float S_WALL_HEIGHT = 17.9f;
    public const float S_WALL_X_MAX = 0.5f;
    public const float S_WALL_X_MIN = -21.0f;
    public const float S_GROUND_HEIGHT = 0.0f;
    public const float S_NONCITY_HEIGHT = 2.0f;

    public static bool S_IS_CITYWALL = true;
    public static ESide S_SIDE = ESide.SIDE_Blue;

    public const float S_FIXED_FRAME_TIME = 0.15f;
    /// <summary>
    /// Equals 3.75, which is 25 fixed frames of 0.15.
    /// </summary>
    public const float S_ATTACK_FRAME_TIME = 0.15f * 25;
    public const float S_DIE_DISAPPEAR_TIME = 5f;
    public const float S_LONG_DIST_ATTACK = 25f;

    /// <summary>
    /// Camera bounds on the city wall: X runs from -54 for red, or -10 for blue, up to 200, and Z
    /// runs from -110 to 110.
    /// </summary>
    public const float S_MOVING_X_MAX_CITY = 200f;
    public const float S_MOVING_X_MIN_CITY_RED = -54f;
    public const float S_MOVING_X_MIN_CITY_BLUE = -10f;
    public const float S_MOVING_Z_MAX_CITY = 110f;
    public const float S_MOVING_Z_MIN_CITY = -110f;

    public const float S_MOVING_X_MAX_PLAIN = 680f;
    public const float S_MOVING_X_MIN_PLAIN = 450f;
    public const float S_MOVING_Z_MAX_PLAIN = 240f;
    public const float S_MOVING_Z_MIN_PLAIN = 60f;

    public static CCMiliType S_MILITYPE;
    public static int S_INDEX;

    public static bool S_QIANGINFO;
    public static bool S_GONGINFO;
    public static bool S_QIINFO; 
    public static float S_ALLY_DIE_TIME;
    public static float S_ENEMY_DIE_TIME;
}
