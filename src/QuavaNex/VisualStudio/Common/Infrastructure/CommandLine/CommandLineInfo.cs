namespace QuavaNex.VisualStudio.Common.Infrastructure.CommandLine
{
	/// <summary>
	/// A program to start and the arguments it is given.
	/// </summary>
	public class CommandLineInfo
	{
		private readonly string _fileName;

		public string FileName
		{
			get { return _fileName; }
		}

		public string Arguments { get; set; }

		public CommandLineInfo(string fileName)
		{
			_fileName = fileName;
		}
	}
}
