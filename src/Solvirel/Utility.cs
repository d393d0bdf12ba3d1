using System;

namespace Solvirel
{
	public static class Utility
	{
		/// <summary>
		/// The current time in milliseconds since 1970-01-01 UTC.
		/// </summary>
		public static long NowMilliseconds
		{
			get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
		}
	}
}
