/// <summary>
/// Values 0 to 5. The first five match IOSDialogResult, and CLOSED is extra.
/// </summary>
public enum AndroidDialogResult
{
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED,
	CLOSED
}
