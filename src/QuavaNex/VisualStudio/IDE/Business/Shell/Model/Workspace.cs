using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace QuavaNex.VisualStudio.IDE.Business.Shell.Model
{
	/// <summary>
	/// A workspace folder. Its prerequisite folders are named one a line in
	/// ToolsData\Prerequisites.txt, a relative one being taken from the workspace folder.
	/// </summary>
	public class Workspace
	{
		private readonly string _path;

		public string Path
		{
			get { return _path; }
		}

		public string Name
		{
			get { return new DirectoryInfo(_path).Name; }
		}

		/// <summary>
		/// The log of the DevOps command last run on this workspace, or null.
		/// </summary>
		public DevOpsCommandLog devopsCommandLog { get; set; }

		public Workspace(string path)
		{
			_path = path;
		}

		/// <summary>
		/// The workspace folder first, then its prerequisites in the order they are named; only
		/// the folders holding an &lt;architecture&gt; sub-folder are kept.
		/// </summary>
		public IReadOnlyList<string> GetPrerequisites(string architecture)
		{
			var folders = new List<string> { _path };

			var fileName = System.IO.Path.Combine(_path, "ToolsData", "Prerequisites.txt");

			if (File.Exists(fileName))
			{
				folders.AddRange(File.ReadAllLines(fileName)
					.Where(line => !string.IsNullOrWhiteSpace(line))
					.Select(line => System.IO.Path.GetFullPath(System.IO.Path.Combine(_path, line.Trim()))));
			}

			return folders.Where(folder => Directory.Exists(System.IO.Path.Combine(folder, architecture))).ToList();
		}
	}
}
