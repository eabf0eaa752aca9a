// Stands in for the Ultimate Mobile billing plug-in (UM_InAppPurchaseManager, UM_InAppProduct,
// UM_PurchaseResult, UM_BillingConnectionResult). A stand-in written for this project: the store
// connects and answers every purchase unpaid. Only a test's own call makes one paid: it sets
// UM_InAppPurchaseManager.Client.NextResultForTest, which the next Purchase answers with once.
// InAppProducts holds only the products the host scene or a test registers (Client.AddProduct).
using System;
using System.Collections.Generic;

public class UM_InAppProduct
{
	public string id;
	public string LocalizedPrice;
	public string CurrencyCode;
	public double ActualPriceValue;
}

public class UM_GooglePurchaseInfo
{
	public string OriginalJson;
	public string Signature;
	public string SKU;
}

public class UM_PurchaseResult
{
	public bool isSuccess;
	public UM_InAppProduct product;
	public UM_GooglePurchaseInfo Google_PurchaseInfo;
	public int ResponceCode;
}

public class UM_BillingConnectionResult
{
	public bool isSuccess;
	public string message;
}

public class UM_InAppPurchaseManager
{
	/// <summary>The store's answer to a purchase nobody paid for (the buyer backed out).</summary>
	public const int UnpaidResponseCode = 1;

	private static UM_InAppPurchaseManager client;

	public static UM_InAppPurchaseManager Client
	{
		get
		{
			if (client == null)
			{
				client = new UM_InAppPurchaseManager();
			}
			return client;
		}
	}

	public static readonly List<UM_InAppProduct> InAppProducts = new List<UM_InAppProduct>();

	public event Action<UM_BillingConnectionResult> OnServiceConnected;
	public event Action<UM_PurchaseResult> OnPurchaseFinished;

	public bool IsConnected { get; private set; }

	/// <summary>Test hook: the result the next Purchase answers with (used once). Nothing else sets it.</summary>
	public UM_PurchaseResult NextResultForTest;

	/// <summary>Product ids asked for, in order.</summary>
	public readonly List<string> PurchaseRequests = new List<string>();

	public void AddProduct(UM_InAppProduct product)
	{
		InAppProducts.Add(product);
	}

	public void Connect()
	{
		IsConnected = true;
		if (OnServiceConnected != null)
		{
			OnServiceConnected(new UM_BillingConnectionResult { isSuccess = true, message = "Connected" });
		}
	}

	public void Purchase(string productId)
	{
		PurchaseRequests.Add(productId);
		UM_PurchaseResult result = NextResultForTest;
		NextResultForTest = null;
		if (result == null)
		{
			result = new UM_PurchaseResult { isSuccess = false, product = FindProduct(productId), ResponceCode = UnpaidResponseCode };
		}
		if (OnPurchaseFinished != null)
		{
			OnPurchaseFinished(result);
		}
	}

	// Nothing is owned here, so there is nothing to use up.
	public void Consume(string productId)
	{
	}

	/// <summary>
	/// Test hook: back to a fresh, unconnected store with no products and nothing recorded.
	/// </summary>
	public static void ResetForTest()
	{
		client = null;
		InAppProducts.Clear();
	}

	private static UM_InAppProduct FindProduct(string productId)
	{
		foreach (UM_InAppProduct p in InAppProducts)
		{
			if (p.id == productId)
			{
				return p;
			}
		}
		return new UM_InAppProduct { id = productId };
	}
}
