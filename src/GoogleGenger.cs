/// <summary>
/// Explicit values run opposite to declaration order, so Female is 0.
/// </summary>
public enum GoogleGenger
{
	Unknown = 2, 
	Male = 1, 
	Female = 0
}
