/// <summary>
/// Same members and values as GCCollectionType, but not interchangeable without a cast.
/// </summary>
public enum GPCollectionType
{
	FRIENDS,
	GLOBAL
}
