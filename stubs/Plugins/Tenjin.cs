// Stands in for the Tenjin attribution plug-in (Tenjin, BaseTenjin). A stand-in written for this
// project: no attribution service exists here, so each instance only records the calls made on it.
using System.Collections.Generic;

public static class Tenjin
{
	private static readonly Dictionary<string, BaseTenjin> instances = new Dictionary<string, BaseTenjin>();

	public static BaseTenjin getInstance(string apiKey)
	{
		BaseTenjin instance;
		if (!instances.TryGetValue(apiKey ?? "", out instance))
		{
			instance = new BaseTenjin(apiKey);
			instances[apiKey ?? ""] = instance;
		}
		return instance;
	}
}

public class BaseTenjin
{
	public class TransactionRecord
	{
		public string ProductId;
		public string CurrencyCode;
		public int Quantity;
		public double UnitPrice;
		public string TransactionId;
		public string Receipt;
		public string Signature;
	}

	public readonly string ApiKey;
	public int ConnectCount;
	public readonly List<TransactionRecord> Transactions = new List<TransactionRecord>();

	public BaseTenjin(string apiKey)
	{
		ApiKey = apiKey;
	}

	public void Connect()
	{
		ConnectCount++;
	}

	public void Transaction(string productId, string currencyCode, int quantity, double unitPrice, string transactionId, string receipt, string signature)
	{
		Transactions.Add(new TransactionRecord
		{
			ProductId = productId,
			CurrencyCode = currencyCode,
			Quantity = quantity,
			UnitPrice = unitPrice,
			TransactionId = transactionId,
			Receipt = receipt,
			Signature = signature
		});
	}
}
