/**
 * Enum representing a Tapjoy view type. 
 */
public enum TapjoyViewType
{
    /// <summary>
    /// Member order sets the underlying integer values, starting at zero.
    /// </summary>
    OFFERWALL,

    FULL_SCREEN_AD,

    DAILY_REWARD_AD,

    VIDEO_AD,
}
