using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace QuavaNex.VisualStudio.IDE.Business.Shell.Documents
{
	/// <summary>
	/// A dictionary (.dic internal, .dico external): one entry a line, its feature, interface and
	/// library separated by white space. Blank lines and lines starting with # are skipped.
	/// </summary>
	public class DictionaryDocument
	{
		private readonly List<DictionaryDocumentEntry> _entries;

		public IEnumerable<DictionaryDocumentEntry> Entries
		{
			get { return _entries; }
		}

		private DictionaryDocument(List<DictionaryDocumentEntry> entries)
		{
			_entries = entries;
		}

		public static DictionaryDocument Load(string fileName)
		{
			var entries = File.ReadLines(fileName)
				.Select(line => line.Trim())
				.Where(line => line.Length > 0 && !line.StartsWith("#"))
				.Select(line => line.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries))
				.Select(fields => new DictionaryDocumentEntry(fields[0], fields[1], fields[2]))
				.ToList();

			return new DictionaryDocument(entries);
		}
	}
}
