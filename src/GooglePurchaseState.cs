/// <summary>
/// PURCHASED is 0, and values follow declaration order, so keep that order.
/// </summary>
public enum GooglePurchaseState
{
	PURCHASED,
	CANCELED,
	REFUNDED
}
