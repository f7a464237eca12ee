/*
 * Declares the workspace service as the shell reads it: current workspace and help index.
 */
using QuavaNex.VisualStudio.Common.Foundation;
using QuavaNex.VisualStudio.IDE.Business.Shell.Model;

namespace QuavaNex.VisualStudio.IDE.Business.Shell.Services
{
	public interface IWorkspaceService
	{
		Workspace CurrentWorkspace { get; }

		FileInfo GetIndex();
	}
}
