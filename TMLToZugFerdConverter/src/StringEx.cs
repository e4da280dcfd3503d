using Microsoft.VisualBasic.CompilerServices;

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
			int num = 0;
			return StringEx.RemoveFromEnd(value, toRemove, maxReplacementsCount, ref num);
		}

		/// <summary>
		/// A negative maxReplacementsCount removes every trailing repeat; zero returns value
		/// unchanged. Example: "5%%" with "%" and -1 gives "5" and ReplacementsMade 2.
		/// </summary>
		public static string RemoveFromEnd(string value, string toRemove, int maxReplacementsCount, ref int ReplacementsMade)
		{
			string left;
			if (maxReplacementsCount == 0)
			{
				left = value;
				return left;
			}
			int length = toRemove.Length;
			// ReplacementsMade is left untouched on this path and on the zero path.
			if (value.Length < length)
			{
				left = value;
			}
			else
			{
				ReplacementsMade = 0;
				// Ordinal, case-sensitive comparison of the tail with toRemove.
				while (!(Operators.CompareString(value.Substring(value.Length - length), toRemove, false) != 0))
				{
					value = value.Substring(0, checked(value.Length - length));
					ReplacementsMade = checked(ReplacementsMade + 1);
					if ((maxReplacementsCount >= 0) && (ReplacementsMade >= maxReplacementsCount))
					{
						left = value;
						return left;
					}
					// Stops before Substring would get a negative start.
					if (value.Length < length)
					{
						left = value;
						return left;
					}
				}

				left = value;
			}
			return left;
		}
    }
}
