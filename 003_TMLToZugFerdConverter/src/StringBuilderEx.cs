using System.Text;

namespace TMLToZugFerdConverter
{
    public sealed class StringBuilderEx
    {
		public static void AppendNotEmptyLine(StringBuilder sb, string line)
		{
			// Null and empty lines are skipped, so no blank lines are appended.
			if (!(line == null || line.Length <= 0))
			{
				sb.AppendLine(line);
			}

		}

    }
}
