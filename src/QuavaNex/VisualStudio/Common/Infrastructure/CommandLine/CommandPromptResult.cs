namespace QuavaNex.VisualStudio.Common.Infrastructure.CommandLine
{
	public class CommandPromptResult
	{
		private readonly string _activity;

		/// <summary>
		/// The text the command printed, or null when it printed nothing.
		/// </summary>
		public string Activity
		{
			get { return _activity; }
		}

		public CommandPromptResult(string activity)
		{
			_activity = activity;
		}
	}
}
