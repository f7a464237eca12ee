/*
 * Combines the explorer view and choice-item contracts and adds calls to show the help viewer and
 * the object browser.
 */
using System.Runtime.InteropServices;

namespace QuavaNex.VisualStudio.IDE.Application.Shell.Services
{
    [Guid("f9e6237a-e204-43f1-a381-d4053e284519")]
    public interface IWorkspaceUIService : IExplorerUIService, IChoiceItem
    {
        void ShowHelpViewer();

        void ShowObjectBrowser();
    }
}
