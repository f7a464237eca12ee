/*
 * Wraps System.IO.FileInfo to expose existence, full path and name; DirectoryInfo creates
 * instances through the internal constructor from the files it lists.
 */
namespace QuavaNex.VisualStudio.Common.Foundation
{
	/// <summary>
	/// A file of the workspace, wrapping System.IO.FileInfo.
	/// </summary>
	public class FileInfo
	{
		private readonly System.IO.FileInfo _info;

		public FileInfo(string fileName)
			: this(new System.IO.FileInfo(fileName))
		{ }

		internal FileInfo(System.IO.FileInfo info)
		{
			_info = info;
		}

		public bool Exists
		{
			get { return _info.Exists; }
		}

		public string FullName
		{
			get { return _info.FullName; }
		}

		public string Name
		{
			get { return _info.Name; }
		}
	}
}
