namespace QuavaNex.VisualStudio.Common.Application.Services
{
	/// <summary>
	/// The IDE's message boxes; the caller hands it in.
	/// </summary>
	public interface IMessageService
	{
		void ShowWarning(string message);

		void ShowError(string message);

		bool ShowYesNoQuestion(string message);
	}
}
