using System;
using System.IO;

namespace QuavaNex.VisualStudio.IDE.Tests
{
	/// <summary>
	/// A folder made for one test and deleted after it.
	/// </summary>
	public sealed class TempFolder : IDisposable
	{
		public string Path { get; private set; }

		public TempFolder()
		{
			Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "qn-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path);
		}

		/// <summary>
		/// Writes a file under the folder, making its parent folders, and returns its full path.
		/// </summary>
		public string Write(string relativePath, string content)
		{
			var fileName = System.IO.Path.Combine(Folder(System.IO.Path.GetDirectoryName(relativePath)), System.IO.Path.GetFileName(relativePath));
			File.WriteAllText(fileName, content);
			return fileName;
		}

		public string Folder(string relativePath)
		{
			var folder = System.IO.Path.Combine(Path, relativePath);
			Directory.CreateDirectory(folder);
			return folder;
		}

		public void Dispose()
		{
			Directory.Delete(Path, true);
		}
	}
}
