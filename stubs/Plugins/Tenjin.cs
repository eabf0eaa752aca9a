// Stands in for the Tenjin attribution plug-in (Tenjin, BaseTenjin). A stand-in written for this
// project: no attribution service exists here, so connecting and reporting a transaction do nothing.
public static class Tenjin
{
	public static BaseTenjin getInstance(string apiKey)
	{
		return new BaseTenjin();
	}
}

public class BaseTenjin
{
	public void Connect()
	{
	}

	public void Transaction(string productId, string currencyCode, int quantity, double unitPrice, string transactionId, string receipt, string signature)
	{
	}
}
