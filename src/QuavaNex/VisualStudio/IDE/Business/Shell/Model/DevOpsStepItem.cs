namespace QuavaNex.VisualStudio.IDE.Business.Shell.Model
{
	/// <summary>
	/// One step of a DevOps command.
	/// </summary>
	public class DevOpsStepItem
	{
	}
}
