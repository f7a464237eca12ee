/*
 * Extends the shell workspace UI contract with local calls that hand over the current workspace
 * model and set the build-time and run-time architecture strings.
 */
using System.Runtime.InteropServices;
using QuavaNex.VisualStudio.IDE.Application.Shell.Services;
using QuavaNex.VisualStudio.IDE.Business.Local.Model;

namespace QuavaNex.VisualStudio.IDE.Application.Local.Services
{
    [Guid("9b62d3ab-dfc6-45c3-820f-43e27a45565a")]
    public interface IWorkspaceUIService : QuavaNex.VisualStudio.IDE.Application.Shell.Services.IWorkspaceUIService
    {
        void SetWorkspace(Workspace workspace);

        void SetBuildTime(string architecture);

        void SetRunTime(string architecture);
    }
}
