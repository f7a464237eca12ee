namespace QuavaNex.VisualStudio.Common.Infrastructure.CommandLine
{
	/// <summary>
	/// A command line for the Windows command prompt, such as where "a.dll".
	/// </summary>
	public class CommandPromptInfo
	{
		private readonly string _command;

		public string Command
		{
			get { return _command; }
		}

		public CommandPromptInfo(string command)
		{
			_command = command;
		}
	}
}
