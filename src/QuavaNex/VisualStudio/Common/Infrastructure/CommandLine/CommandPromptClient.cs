using System.Diagnostics;
using System.Threading.Tasks;

namespace QuavaNex.VisualStudio.Common.Infrastructure.CommandLine
{
	/// <summary>
	/// Runs command lines in the Windows command prompt (cmd.exe /c) and collects what they print.
	/// </summary>
	public class CommandPromptClient
	{
		public Task<CommandPromptResult> RunAsync(CommandPromptInfo info)
		{
			return Task.Run(() =>
			{
				var startInfo = new ProcessStartInfo("cmd.exe", "/c " + info.Command)
				{
					UseShellExecute = false,
					RedirectStandardOutput = true,
					CreateNoWindow = true
				};

				using (var process = Process.Start(startInfo))
				{
					var output = process.StandardOutput.ReadToEnd();
					process.WaitForExit();

					return new CommandPromptResult(output.Length > 0 ? output : null);
				}
			});
		}
	}
}
