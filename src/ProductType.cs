/// <summary>
/// Product kinds: Consumable is zero, the default, and NonConsumable is one.
/// </summary>
public enum ProductType
{
	Consumable = 0,
	NonConsumable = 1
}
