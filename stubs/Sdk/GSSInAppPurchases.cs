// Plain stand-in for the in-app purchase SDK: no store is reached, and a purchase answers unpaid
// (PurchaseFailed) unless a test's own call to AnswerPaidForTest says otherwise.
using UnityEngine;

public static class GSSInAppPurchases
{
	static bool paid;

	public static void AnswerPaidForTest(bool value) { paid = value; }

	// The listener implements the game's IGSSInAppPurchases (in src/), which this assembly can't see.
	public static void PurchaseItem(string sku, object listener)
	{
		dynamic callbacks = listener;
		Debug.Log("Purchase asked: " + sku + (paid ? " (paid)" : " (unpaid)"));
		if (paid) callbacks.PurchaseSuccessful(sku);
		else callbacks.PurchaseFailed(sku);
	}
}
