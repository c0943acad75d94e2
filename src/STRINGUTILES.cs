/*
 * String helpers that Base64-encode UTF-8 text, pass decoding to PlayFabManager, and check for a
 * non-empty string.
 */
using System;
using System.Text;

public static class STRINGUTILES
{
	public static string Encode(string str)
	{
		// A null input encodes as the empty string.
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(str ?? string.Empty));
	}

	public static string Decode(string str)
	{
		return PlayFabManager.Base64Decode(str);
	}

	public static bool NotNullOrEmpty(this string str)
	{
		return !string.IsNullOrEmpty(str);
	}
}
