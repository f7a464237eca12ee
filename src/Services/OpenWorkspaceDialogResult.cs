/*
 * Carries the outcome of an open-workspace dialog; IsValid is true exactly when a workspace is
 * set, and the parameterless constructor produces an invalid result.
 */
using QuavaNex.VisualStudio.IDE.Business.Shell.Model;

namespace QuavaNex.VisualStudio.IDE.Application.Shell.Services
{
	public class OpenWorkspaceDialogResult
	{
		private readonly Workspace _workspace;

		public Workspace Workspace
		{
			get { return _workspace; }
		}

		public bool IsValid
		{
			get { return Workspace != null; }
		}

		public OpenWorkspaceDialogResult()
			: this(null)
		{ }

		public OpenWorkspaceDialogResult(Workspace workspace)
		{
			_workspace = workspace;
		}
	}
}
