namespace QuavaNex.VisualStudio.IDE.Business.Shell.Model
{
	/// <summary>
	/// A folder directly inside the workspace folder or one of its prerequisite folders.
	/// </summary>
	public class Framework
	{
		private readonly Workspace _workspace;
		private readonly string _path;

		public Workspace Workspace
		{
			get { return _workspace; }
		}

		public string Path
		{
			get { return _path; }
		}

		public string Name
		{
			get { return System.IO.Path.GetFileName(_path); }
		}

		public Framework(Workspace workspace, string path)
		{
			_workspace = workspace;
			_path = path;
		}
	}
}
