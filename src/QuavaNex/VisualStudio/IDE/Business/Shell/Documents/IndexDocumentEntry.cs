/*
 * Holds the five cells of one help index row, set once in the constructor; IndexDocument.Load
 * passes the link target last, as uri.
 */
namespace QuavaNex.VisualStudio.IDE.Business.Shell.Documents
{
	/// <summary>
	/// One entry of the help index; Uri is relative to the index file.
	/// </summary>
	public class IndexDocumentEntry
	{
		private readonly string _name;
		private readonly string _type;
		private readonly string _framework;
		private readonly string _description;
		/// <summary>
		/// The href of the row's link, HTML-decoded but not resolved against the index file's
		/// folder.
		/// </summary>
		private readonly string _uri;

		public string Name
		{
			get { return _name; }
		}

		public string Type
		{
			get { return _type; }
		}

		public string Framework
		{
			get { return _framework; }
		}

		public string Description
		{
			get { return _description; }
		}

		public string Uri
		{
			get { return _uri; }
		}

		public IndexDocumentEntry(string name, string type, string framework, string description, string uri)
		{
			_name = name;
			_type = type;
			_framework = framework;
			_description = description;
			_uri = uri;
		}
	}
}
