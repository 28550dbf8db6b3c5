/// <summary>
/// Values 0 to 2 come from order, so STATE_UNLOCKED is 0.
/// </summary>
public enum GPAchievementState
{
	STATE_UNLOCKED,
	STATE_REVEALED,
	STATE_HIDDEN
}
