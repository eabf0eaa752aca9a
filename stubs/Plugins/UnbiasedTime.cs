// Stands in for the UnbiasedTime plug-in. A stand-in written for this project: Now() is the
// machine's clock, as no cheat-proof time source exists here.
using System;

public class UnbiasedTime
{
	private static UnbiasedTime instance;

	public static UnbiasedTime Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new UnbiasedTime();
			}
			return instance;
		}
	}

	public DateTime Now()
	{
		return DateTime.Now;
	}
}
