/*
 * Converts between DateTime and Unix time counted from the UTC 1970 epoch, in milliseconds or in
 * seconds.
 */
using System;

public static class TIMEUTILES
{
	static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	/// <summary>
	/// Unix time in milliseconds.
	/// </summary>
	public static long DateTimeToLong(DateTime time)
	{
		// ToUniversalTime lets local times be compared with the UTC epoch. Integer division drops
		// leftover ticks, so 15,000 ticks gives 1 ms.
		return (time.ToUniversalTime() - epoch).Ticks / TimeSpan.TicksPerMillisecond;
	}

	public static DateTime LongToDateTime(long millis)
	{
		return epoch.AddTicks(millis * TimeSpan.TicksPerMillisecond);
	}

	public static DateTime IntToDateTime(int seconds)
	{
		return epoch.AddSeconds(seconds);
	}
}
