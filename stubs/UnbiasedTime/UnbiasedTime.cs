// Stand-in for the UnbiasedTime plugin (a cheat-proof clock): Now() is the machine's clock.
using System;

public class UnbiasedTime
{
	static readonly UnbiasedTime instance = new UnbiasedTime();

	public static UnbiasedTime Instance {
		get { return instance; }
	}

	public DateTime Now()
	{
		return DateTime.Now;
	}
}
