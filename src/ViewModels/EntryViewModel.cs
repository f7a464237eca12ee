/*
 * Holds the four display strings of one dictionary row, as built by DictionaryLibrary.ListEntries,
 * and raises a change notification named after a property each time that property is set.
 */
using QuavaNex.VisualStudio.Common.Foundation;

namespace QuavaNex.VisualStudio.IDE.Application.Shell.ViewModels
{
    public class EntryViewModel : ObservableObject
    {
        private string _featureName;
        private string _interfaceName;
        private string _libraryName;
        private string _frameworkName;

        public EntryViewModel()
        { }

        public string FeatureName
        {
            get
            {
                return this._featureName;
            }
            set
            {
                this._featureName = value;
                // The notification is raised on every set, even when the new value equals the old
                // one. The name string must match the property name exactly, so renaming the
                // property means updating it here and in the three other setters.
                this.RaisePropertyChanged("FeatureName");
            }
        }

        public string InterfaceName
        {
            get
            {
                return this._interfaceName;
            }
            set
            {
                this._interfaceName = value;
                this.RaisePropertyChanged("InterfaceName");
            }
        }

        public string LibraryName
        {
            get
            {
                return this._libraryName;
            }
            set
            {
                this._libraryName = value;
                this.RaisePropertyChanged("LibraryName");
            }
        }

        public string FrameworkName
        {
            get
            {
                return this._frameworkName;
            }
            set
            {
                this._frameworkName = value;
                this.RaisePropertyChanged("FrameworkName");
            }
        }
    }
}
