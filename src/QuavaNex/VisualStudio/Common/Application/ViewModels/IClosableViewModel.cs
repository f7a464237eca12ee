using System;

namespace QuavaNex.VisualStudio.Common.Application.ViewModels
{
	/// <summary>
	/// A view model whose view closes when it asks, with a dialog result.
	/// </summary>
	public interface IClosableViewModel
	{
		event EventHandler<DialogResultEventArgs> RequestClose;
	}
}
