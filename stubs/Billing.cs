// Stand-in for the Google Play in-app billing plug-in (AndroidInAppPurchaseManager, BillingResult,
// GoogleProductTemplate, GooglePurchaseTemplate). No store can be reached here: it answers each
// call on a later frame, as the real one does; setup succeeds when online, the product list holds
// the products added (each listed at 0.99 USD), and a purchase answers unpaid (failed) unless a
// test's own call to Pay made it paid first. Each call and answer is printed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BillingResult
{
	public bool isSuccess;
	public int response;
	public string message;
	public GooglePurchaseTemplate purchase;

	internal BillingResult (int response, string message, GooglePurchaseTemplate purchase = null)
	{
		isSuccess = response == 0;
		this.response = response;
		this.message = message;
		this.purchase = purchase;
	}
}

public class GoogleProductTemplate
{
	public string SKU;
	public float Price;
	public string PriceCurrencyCode;
}

public class GooglePurchaseTemplate
{
	public enum PurchaseState { PURCHASED }
	public string SKU;
	public PurchaseState State;
}

public class AndroidInventory
{
	public List<GoogleProductTemplate> Products = new List<GoogleProductTemplate> ();
	public List<GooglePurchaseTemplate> Purchases = new List<GooglePurchaseTemplate> ();
	public bool IsProductPurchased (string SKU) { return Purchases.Any (p => p.SKU == SKU && p.State == GooglePurchaseTemplate.PurchaseState.PURCHASED); }
}

public class AndroidInAppPurchaseManager
{
	static AndroidInAppPurchaseManager instance;
	static HashSet<string> paid = new HashSet<string> ();
	List<string> skus = new List<string> ();
	bool connected;

	public static AndroidInAppPurchaseManager Instance { get { return instance ?? (instance = new AndroidInAppPurchaseManager ()); } }
	public static AndroidInAppPurchaseManager Client { get { return Instance; } }
	public AndroidInventory Inventory = new AndroidInventory ();

	public static event Action<BillingResult> ActionProductPurchased, ActionProductConsumed,
		ActionBillingSetupFinished, ActionRetrieveProducsFinished;

	/// <summary>Test only: the player pays for the next purchase of this product.</summary>
	public static void Pay (string SKU) { paid.Add (SKU); }

	static void Answer (Action answer) { Host.nextFrame.Add (answer); }

	public void AddProduct (string SKU)
	{
		if (!skus.Contains (SKU)) skus.Add (SKU);
	}

	public void LoadStore (string base64PublicKey)
	{
		Console.WriteLine ("Billing: connecting to the store");
		Answer (() => {
			connected = Application.internetReachability != NetworkReachability.NotReachable;
			Console.WriteLine (connected ? "Billing: store connected" : "Billing: store unavailable");
			ActionBillingSetupFinished?.Invoke (connected ? new BillingResult (0, "Setup successful") : new BillingResult (3, "Billing service unavailable"));
		});
	}

	public void RetrieveProducDetails ()
	{
		Answer (() => {
			if (connected)
				Inventory.Products = skus.Select (s => new GoogleProductTemplate { SKU = s, Price = 0.99f, PriceCurrencyCode = "USD" }).ToList ();
			Console.WriteLine ("Billing: " + Inventory.Products.Count + " products listed");
			ActionRetrieveProducsFinished?.Invoke (connected ? new BillingResult (0, "Inventory refreshed") : new BillingResult (3, "Billing service unavailable"));
		});
	}

	public void Purchase (string SKU)
	{
		Console.WriteLine ("Billing: purchase " + SKU);
		Answer (() => {
			if (!connected || !paid.Remove (SKU)) {
				Console.WriteLine ("Billing: " + SKU + " not paid");
				ActionProductPurchased?.Invoke (new BillingResult (1, "User canceled"));
				return;
			}
			var p = new GooglePurchaseTemplate { SKU = SKU, State = GooglePurchaseTemplate.PurchaseState.PURCHASED };
			Inventory.Purchases.Add (p);
			Console.WriteLine ("Billing: " + SKU + " paid");
			ActionProductPurchased?.Invoke (new BillingResult (0, "Purchase successful", p));
		});
	}

	public void Consume (string SKU)
	{
		Answer (() => {
			GooglePurchaseTemplate p = Inventory.Purchases.FirstOrDefault (x => x.SKU == SKU);
			Inventory.Purchases.Remove (p);
			ActionProductConsumed?.Invoke (p != null ? new BillingResult (0, "Consumed", p) : new BillingResult (8, "Item not owned"));
		});
	}

	internal static void Reset ()
	{
		instance = null;
		paid.Clear ();
		ActionProductPurchased = ActionProductConsumed = ActionBillingSetupFinished = ActionRetrieveProducsFinished = null;
	}
}
