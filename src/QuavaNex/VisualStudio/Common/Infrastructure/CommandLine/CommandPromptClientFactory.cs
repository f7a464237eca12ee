/*
 * Hands out a new CommandPromptClient on every GetNew call.
 */
namespace QuavaNex.VisualStudio.Common.Infrastructure.CommandLine
{
	public class CommandPromptClientFactory
	{
		public CommandPromptClient GetNew()
		{
			return new CommandPromptClient();
		}
	}
}
