/// <summary>
/// Implicit values: FRIENDS is 0 and GLOBAL is 1, so order matters.
/// </summary>
public enum GCCollectionType
{
	FRIENDS,
	GLOBAL
}
