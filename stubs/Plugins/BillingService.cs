// Stand-in for the app store's billing service: lists the products the host's part sets; a purchase is unpaid unless a test marked it paid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class BillingProduct
{
	public string productId;
	public string price;

	public BillingProduct(string productId, string price)
	{
		this.productId = productId;
		this.price = price;
	}
}

public static class BillingService
{
	// The store's products, as the host's part lists them.
	public static List<BillingProduct> products = new List<BillingProduct>();

	static List<string> paidPurchases = new List<string>();

	// A test's own call: the next purchase of productId is paid.
	public static void MarkPaid(string productId)
	{
		paidPurchases.Add(productId);
	}

	// Answers with the listed products.
	public static void requestProducts(Action<List<BillingProduct>> onReceived)
	{
		Debug.Log("Billing: product list of " + products.Count);
		onReceived(new List<BillingProduct>(products));
	}

	// Answers whether the purchase was paid.
	public static void purchaseProduct(string productId, Action<string, bool> onDone)
	{
		bool paid = paidPurchases.Remove(productId);
		Debug.Log("Billing: purchase " + productId + (paid ? " paid" : " unpaid"));
		onDone(productId, paid);
	}
}
