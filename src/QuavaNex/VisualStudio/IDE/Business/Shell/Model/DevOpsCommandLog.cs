using System.Collections.Generic;

namespace QuavaNex.VisualStudio.IDE.Business.Shell.Model
{
	/// <summary>
	/// A DevOps command run on a workspace and its steps.
	/// </summary>
	public class DevOpsCommandLog
	{
		public string commandName { get; set; }

		public IEnumerable<DevOpsStepItem> Steps { get; set; }
	}
}
