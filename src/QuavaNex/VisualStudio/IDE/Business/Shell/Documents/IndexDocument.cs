/*
 * Parses the help index one line at a time with a regular expression, so a table row must sit
 * wholly on one line to be read. Each matching row becomes an entry whose five cells are trimmed
 * and HTML-decoded.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace QuavaNex.VisualStudio.IDE.Business.Shell.Documents
{
	/// <summary>
	/// The help index, an HTML page holding one entry a table row:
	/// &lt;tr&gt;&lt;td&gt;&lt;a href="URI"&gt;NAME&lt;/a&gt;&lt;/td&gt;&lt;td&gt;TYPE&lt;/td&gt;&lt;td&gt;FRAMEWORK&lt;/td&gt;&lt;td&gt;DESCRIPTION&lt;/td&gt;&lt;/tr&gt;.
	/// Rows without a link, such as headings, are skipped.
	/// </summary>
	public class IndexDocument
	{
		/// <summary>
		/// Group 1 is the href, groups 2 to 5 the name, type, framework and description; the lazy
		/// (.*?) keeps a cell from running on into the next one.
		/// </summary>
		private static readonly Regex Row = new Regex(
			"<tr>\\s*<td>\\s*<a\\s+href=\"([^\"]*)\"\\s*>(.*?)</a>\\s*</td>\\s*<td>(.*?)</td>\\s*<td>(.*?)</td>\\s*<td>(.*?)</td>\\s*</tr>",
			RegexOptions.IgnoreCase);

		private readonly List<IndexDocumentEntry> _entries;

		public IEnumerable<IndexDocumentEntry> Entries
		{
			get { return _entries; }
		}

		private IndexDocument(List<IndexDocumentEntry> entries)
		{
			_entries = entries;
		}

		public static IndexDocument Load(string fileName)
		{
			var entries = File.ReadLines(fileName)
				.Select(line => Row.Match(line))
				.Where(match => match.Success)
				.Select(match => new IndexDocumentEntry(
					Field(match, 2), Field(match, 3), Field(match, 4), Field(match, 5), Field(match, 1)))
				.ToList();

			return new IndexDocument(entries);
		}

		private static string Field(Match match, int group)
		{
			return WebUtility.HtmlDecode(match.Groups[group].Value.Trim());
		}
	}
}
