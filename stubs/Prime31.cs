// Stand-in for the Prime31 Google billing plug-in: no store is reached, and a purchase answers
// unpaid and grants nothing. Only a test may set testPaysNext, so that the next purchase is
// reported as paid to purchaseSucceeded.
using System;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public string productId;
	}

	public static class GoogleIAB
	{
		public static Action<GooglePurchase> purchaseSucceeded;
		public static bool testPaysNext;

		public static void purchaseProduct(string sku)
		{
			if (!testPaysNext)
			{
				Debug.Log("GoogleIAB: purchase of " + sku + " not paid");
				return;
			}
			testPaysNext = false;
			purchaseSucceeded?.Invoke(new GooglePurchase { productId = sku });
		}
	}
}
