using System.Collections.Generic;
using System.Linq;

namespace QuavaNex.VisualStudio.Common.Foundation
{
	/// <summary>
	/// A folder of the workspace, wrapping System.IO.DirectoryInfo.
	/// </summary>
	public class DirectoryInfo
	{
		private readonly System.IO.DirectoryInfo _info;

		public DirectoryInfo(string path)
		{
			_info = new System.IO.DirectoryInfo(path);
		}

		public bool Exists
		{
			get { return _info.Exists; }
		}

		/// <summary>
		/// The files are read at once with GetFiles, which also works under Mono on a path written
		/// with backslashes.
		/// </summary>
		public IEnumerable<FileInfo> EnumerateFiles()
		{
			return _info.GetFiles().Select(file => new FileInfo(file));
		}
	}
}
