/// <summary>
/// Matches AndroidDialogResult values 0 to 4 but has no CLOSED member.
/// </summary>
public enum IOSDialogResult
{
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED
}
