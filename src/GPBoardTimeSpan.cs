/// <summary>
/// Same members and values as GCBoardTimeSpan, but it is a separate type.
/// </summary>
public enum GPBoardTimeSpan
{
	TODAY,
	WEEK,
	ALL_TIME
}
