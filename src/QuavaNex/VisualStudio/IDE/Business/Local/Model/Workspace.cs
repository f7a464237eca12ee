namespace QuavaNex.VisualStudio.IDE.Business.Local.Model
{
	/// <summary>
	/// The workspace as the local workspace service holds it.
	/// </summary>
	public class Workspace : Shell.Model.Workspace
	{
		public Workspace(string path)
			: base(path)
		{ }
	}
}
