using System;
using System.Windows.Input;

namespace QuavaNex.VisualStudio.Common.Foundation
{
	/// <summary>
	/// A command that runs the given action; it can always execute, so it never raises
	/// CanExecuteChanged.
	/// </summary>
	public class RelayCommand : ICommand
	{
		private readonly Action _execute;

		public RelayCommand(Action execute)
		{
			if (execute == null)
			{
				throw new ArgumentNullException("execute");
			}

			_execute = execute;
		}

		public bool CanExecute(object parameter)
		{
			return true;
		}

		public void Execute(object parameter)
		{
			_execute();
		}

		public event EventHandler CanExecuteChanged
		{
			add { }
			remove { }
		}
	}
}
