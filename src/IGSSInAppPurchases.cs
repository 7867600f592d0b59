/// <summary>
/// Callback contract reporting a purchase's success or failure by SKU string.
/// </summary>
public interface IGSSInAppPurchases
{
	void PurchaseSuccessful(string sku);
	
	void PurchaseFailed(string sku);
}
