using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace QuavaNex.VisualStudio.Common.Foundation
{
	/// <summary>
	/// An observable collection that adds many items with a single reset notification.
	/// </summary>
	public class RangeObservableCollection<T> : ObservableCollection<T>
	{
		public void AddRange(IEnumerable<T> items)
		{
			CheckReentrancy();

			foreach (var item in items)
			{
				Items.Add(item);
			}

			OnPropertyChanged(new PropertyChangedEventArgs("Count"));
			OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}
	}
}
