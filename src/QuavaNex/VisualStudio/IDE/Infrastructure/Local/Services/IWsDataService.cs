namespace QuavaNex.VisualStudio.IDE.Infrastructure.Local.Services
{
	/// <summary>
	/// The IDE's workspace data service, handed to the workspace service by the shell.
	/// </summary>
	public interface IWsDataService
	{
	}
}
