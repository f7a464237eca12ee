namespace QuavaNex.VisualStudio.Common.Foundation.Services
{
	/// <summary>
	/// The IDE's file service, handed to the workspace service by the shell.
	/// </summary>
	public interface IFileService
	{
	}
}
