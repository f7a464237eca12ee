using System.ComponentModel;

namespace QuavaNex.VisualStudio.Common.Foundation
{
	/// <summary>
	/// Base of the view models and data models: tells bound views that a property changed.
	/// </summary>
	public abstract class ObservableObject : INotifyPropertyChanged
	{
		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler handler = PropertyChanged;

			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;
	}
}
