namespace QuavaNex.VisualStudio.IDE.Business.Shell.Model
{
	/// <summary>
	/// The state of a job or of one of its steps.
	/// </summary>
	public enum ValidationItemStatus
	{
		Unknown,
		Ok,
		Warning,
		Error,
		Interrupted
	}
}
