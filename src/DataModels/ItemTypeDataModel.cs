/*
 * Holds a type string, shown as Text, with a checkable flag; setting IsChecked always raises a
 * change notification, even when the value does not change.
 */
using QuavaNex.VisualStudio.Common.Foundation;

namespace QuavaNex.VisualStudio.IDE.Application.Shell.DataModels
{
	public class ItemTypeDataModel : ObservableObject
	{
		private readonly string _type;
		private bool _isChecked;

		public string Type
		{
			get { return _type; }
		}

		public ItemTypeDataModel(string type)
		{
			_type = type;
		}

		public string Text
		{
			get { return _type; }
		}

		public bool IsChecked
		{
			get
			{
				return _isChecked;
			}
			set
			{
				_isChecked = value;

				RaisePropertyChanged("IsChecked");
			}
		}
	}
}
