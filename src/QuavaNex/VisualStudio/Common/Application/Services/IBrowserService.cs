using System;

namespace QuavaNex.VisualStudio.Common.Application.Services
{
	/// <summary>
	/// The IDE's web browser; the caller hands it in.
	/// </summary>
	public interface IBrowserService
	{
		void OpenUri(Uri uri);
	}
}
