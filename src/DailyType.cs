/// <summary>
/// Four kinds of daily reward; as a plain enum, COINS is 0 and GEM is 3.
/// </summary>
public enum DailyType
{
	COINS,
	BOOST,
	ITEM,
	GEM
}
