/*
 * Carries the result with which an IClosableViewModel's RequestClose asks its view to close.
 */
using System;

namespace QuavaNex.VisualStudio.Common.Application.ViewModels
{
	public class DialogResultEventArgs : EventArgs
	{
		private readonly bool _dialogResult;

		public bool DialogResult
		{
			get { return _dialogResult; }
		}

		public DialogResultEventArgs(bool dialogResult)
		{
			_dialogResult = dialogResult;
		}
	}
}
