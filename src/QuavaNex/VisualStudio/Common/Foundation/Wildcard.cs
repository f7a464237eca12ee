using System.Text.RegularExpressions;

namespace QuavaNex.VisualStudio.Common.Foundation
{
	/// <summary>
	/// Matches a whole string against a pattern where '*' stands for any run of characters and '?'
	/// for one character; every other character is literal.
	/// </summary>
	public static class Wildcard
	{
		public static bool IsMatch(string input, string pattern, RegexOptions options)
		{
			var expression = "^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";

			return Regex.IsMatch(input, expression, options);
		}
	}
}
