namespace QuavaNex.VisualStudio.Common.Application.Services
{
	/// <summary>
	/// The IDE's file dialogs; the caller hands it in.
	/// </summary>
	public interface IFileDialogService
	{
		FileDialogResult ShowOpenFileDialog(FileType fileType, string defaultFileName);
	}
}
