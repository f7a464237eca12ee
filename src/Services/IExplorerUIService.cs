namespace QuavaNex.VisualStudio.IDE.Application.Shell.Services
{
    /// <summary>
    /// Exposes the explorer view and the open-workspace dialog.
    /// </summary>
    public interface IExplorerUIService
    {
        /// <summary>
        /// Gets the project selector instance.
        /// </summary>
        object ExplorerView { get; }

        OpenWorkspaceDialogResult ShowOpenWorkspaceDialog();
    }
}
