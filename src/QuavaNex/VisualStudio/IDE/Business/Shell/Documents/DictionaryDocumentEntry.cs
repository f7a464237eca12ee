namespace QuavaNex.VisualStudio.IDE.Business.Shell.Documents
{
	/// <summary>
	/// One line of a dictionary: a feature, the interface it implements and the library holding it.
	/// </summary>
	public class DictionaryDocumentEntry
	{
		private readonly string _featureName;
		private readonly string _interfaceName;
		private readonly string _libraryName;

		public string FeatureName
		{
			get { return _featureName; }
		}

		public string InterfaceName
		{
			get { return _interfaceName; }
		}

		public string LibraryName
		{
			get { return _libraryName; }
		}

		public DictionaryDocumentEntry(string featureName, string interfaceName, string libraryName)
		{
			_featureName = featureName;
			_interfaceName = interfaceName;
			_libraryName = libraryName;
		}
	}
}
