using System.Diagnostics;
using System.Threading.Tasks;

namespace QuavaNex.VisualStudio.Common.Infrastructure.CommandLine
{
	/// <summary>
	/// Starts programs such as explorer.exe.
	/// </summary>
	public class CommandLineClient
	{
		/// <summary>
		/// A program that cannot be started throws here; the task ends when the program exits.
		/// </summary>
		public virtual Task RunAsync(CommandLineInfo info)
		{
			var completion = new TaskCompletionSource<bool>();

			var process = new Process
			{
				StartInfo = new ProcessStartInfo(info.FileName, info.Arguments) { UseShellExecute = false },
				EnableRaisingEvents = true
			};
			process.Exited += (sender, e) =>
			{
				completion.TrySetResult(true);
				process.Dispose();
			};
			process.Start();

			return completion.Task;
		}
	}
}
