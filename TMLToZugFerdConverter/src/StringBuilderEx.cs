/*
 * Appends a line to a `StringBuilder` only when the text is non-null and non-empty.
 */
using System.Text;

namespace TMLToZugFerdConverter
{
    public static class StringBuilderEx
    {
		public static void AppendNotEmptyLine(this StringBuilder sb, string line)
		{
			if (!(line == null || line.Length <= 0))
			{
				sb.AppendLine(line);
			}

		}

    }
}
