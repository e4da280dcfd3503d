/*
 * Strips repeated copies of a suffix from the end of a string, optionally capping how many are
 * removed and reporting the count.
 */
namespace TMLToZugFerdConverter
{
    public static class StringEx
    {
		public static string RemoveFromEnd(this string value, string toRemove)
		{
			return StringEx.RemoveFromEnd(value, toRemove, -1);
		}

		public static string RemoveFromEnd(this string value, string toRemove, int maxReplacementsCount)
		{
			int replacementsMade = 0;
			return StringEx.RemoveFromEnd(value, toRemove, maxReplacementsCount, ref replacementsMade);
		}

		/// <summary>
		/// A negative cap means unlimited and zero returns the value untouched. Example: "50%%"
		/// with "%" and -1 gives "50" with count 2, while a cap of 1 gives "50%". The early returns
		/// leave `ReplacementsMade` as passed in.
		/// </summary>
		public static string RemoveFromEnd(string value, string toRemove, int maxReplacementsCount, ref int ReplacementsMade)
		{
			if (maxReplacementsCount == 0)
			{
				return value;
			}
			int length = toRemove.Length;
			if (value.Length < length)
			{
				return value;
			}
			else
			{
				ReplacementsMade = 0;
				while (value.Substring(value.Length - length) == toRemove)
				{
					value = value.Substring(0, value.Length - length);
					ReplacementsMade++;
					if ((maxReplacementsCount >= 0) && (ReplacementsMade >= maxReplacementsCount))
					{
						return value;
					}
					if (value.Length < length)
					{
						return value;
					}
				}
			}
			return value;
		}
    }
}
