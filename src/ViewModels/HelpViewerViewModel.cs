/*
 * Loads an index document into a list of items and a list of type filters, then narrows the list's
 * default WPF collection view by a wildcard name and the checked types. Reload must run before
 * Search has anything to filter, and every Reload resets the search text and checks all types. The
 * options view model supplies the index path and, on closing, hides the modal panel and may
 * trigger Reload. Search and DisplayInBrowser both go through the same default view of the item
 * list, so the filter set by Search decides which item can be current.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;

using QuavaNex.VisualStudio.Common.Application.Services;
using QuavaNex.VisualStudio.Common.Application.ViewModels;
using QuavaNex.VisualStudio.Common.Foundation;
using QuavaNex.VisualStudio.Common.Infrastructure.CommandLine;
using QuavaNex.VisualStudio.IDE.Application.Shell.DataModels;
using QuavaNex.VisualStudio.IDE.Business.Shell.Documents;
using QuavaNex.VisualStudio.IDE.Business.Shell.Services;
using DFileInfo = QuavaNex.VisualStudio.Common.Foundation.FileInfo;

namespace QuavaNex.VisualStudio.IDE.Application.Shell.ViewModels
{
    public class HelpViewerViewModel : ObservableObject
    {
        private readonly IWorkspaceService _workspaceService;
        private readonly CommandLineClient _commandLineClient;
        private readonly IMessageService _messageService;
        private readonly IBrowserService _browserService;
        /// <summary>
        /// Holds IndexFileName, which Reload, ShowDirectory and DisplayInBrowser all read; it is
        /// not replaced after construction.
        /// </summary>
        private readonly HelpViewerOptionViewModel _optionViewModel;

        /// <summary>
        /// Backing list for the view; the default collection view over it carries the filter and
        /// the current item.
        /// </summary>
        private readonly RangeObservableCollection<ItemDataModel> _items;
        /// <summary>
        /// One entry per distinct type, ignoring case; its IsChecked flag feeds the type filter in
        /// Search.
        /// </summary>
        private readonly RangeObservableCollection<ItemTypeDataModel> _itemTypes;

        /// <summary>
        /// Number of items that pass the current filter, whereas _totalCount counts every loaded
        /// item.
        /// </summary>
        private int _filterCount;
        private int _totalCount;
        private bool _isLoading;
        /// <summary>
        /// True asks the view to show the panel for choosing an index file.
        /// </summary>
        private bool _isIndexFileNameInvalid;
        private string _searchText;

        private RelayCommand _loadCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _selectAllFiltersCommand;
        private RelayCommand _clearAllFiltersCommand;
        private RelayCommand _showDirectoryCommand;
        private RelayCommand _showModalPanelCommand;
        private RelayCommand _hideModalPanelCommand;
        private RelayCommand _displayInBrowserCommand;

        public HelpViewerOptionViewModel OptionViewModel
        {
            get { return _optionViewModel; }
        }

        public HelpViewerViewModel(
            IWorkspaceService workspaceService,
            HelpViewerOptionViewModel optionViewModel,
            CommandLineClient commandLineClient,
            IMessageService messageService,
            IBrowserService browserService)
        {
            if (workspaceService == null)
                throw new ArgumentNullException("workspaceService");
            if (optionViewModel == null)
                throw new ArgumentNullException("optionViewModel");
            if (messageService == null)
                throw new ArgumentNullException("messageService");
            if (browserService == null)
                throw new ArgumentNullException("browserService");
            if (commandLineClient == null)
                throw new ArgumentNullException("commandLineClient");

            _workspaceService = workspaceService;

            _optionViewModel = optionViewModel;
            // The handler hides the panel first and reloads only when the dialog result is true,
            // so a cancelled dialog keeps the current list.
            _optionViewModel.RequestClose += (sender, e) => {
                HideModalPanel();
                if (e.DialogResult) {
                    Reload();
                }
            };

            _messageService = messageService;
            _browserService = browserService;

            _commandLineClient = commandLineClient;

            _items = new RangeObservableCollection<ItemDataModel>();
            _itemTypes = new RangeObservableCollection<ItemTypeDataModel>();
        }

        public void Reload()
        {
            // With no index path set, the workspace's index is used and its full name is stored,
            // so later reloads skip this lookup.
            if (string.IsNullOrEmpty(_optionViewModel.IndexFileName)) {
                var indexFile = _workspaceService.GetIndex ();
                if (indexFile == null) {
                    // No index available: the panel is shown and the lists are left unchanged.
                    ShowModalPanel();
                    _messageService.ShowWarning("Missing path");
                    return;
                }
                _optionViewModel.IndexFileName = indexFile.FullName;
            }

            IndexDocument doc;
            // Any load failure shows an error and returns, keeping the previous items and types.
            try {
                doc = IndexDocument.Load(_optionViewModel.IndexFileName);
            }
            catch (Exception) {
                _messageService.ShowError("Cannot load data from file.");
                return;
            }

            // Add items to list.
            var items = doc.Entries.Select(i => new ItemDataModel(i));
            // Clearing and refilling the same collection keeps existing bindings and the default
            // view attached to it.
            _items.Clear();
            _items.AddRange(items.ToList());

            // Update total count.
            TotalCount = _items.Count;

            // Add item types to list.
            var types = doc.Entries.GroupBy(i => i.Type.ToUpperInvariant())
                                    .Select(g => new ItemTypeDataModel(g.First().Type) { IsChecked = true });
            _itemTypes.Clear();
            _itemTypes.AddRange(types);

            // Search available items using the filters.
            SearchText = null;
            Search();
        }

        public void Search()
        {
            // A name not ending in "*" or "?" gets "*" appended, so "Get" becomes "Get*" and
            // matches "GetValue", while "Get?" stays as typed; an empty string becomes "*", and
            // null means every name matches.
            var searchName = _searchText;
            if (searchName != null)
            {
                if (!searchName.EndsWith("*") && !searchName.EndsWith("?"))
                {
                    searchName = searchName + "*";
                }
            }
            // The checked types are copied now, so later checkbox changes apply only on the next
            // Search call.
            var searchTypes = _itemTypes.Where(c => c.IsChecked).Select(c => c.Text).ToArray();

            // Setting Filter on the shared default view replaces any earlier filter for everything
            // bound to the item list through that view.
            var collection = CollectionViewSource.GetDefaultView(_items);
            collection.Filter = obj => {
                var item = (ItemDataModel)obj;

                bool nameMatching = true;
                if (searchName != null)
                {
                    nameMatching = Wildcard.IsMatch(item.Name, searchName, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                }

                // With no type checked, no item matches whatever the name, so clearing all filters
                // gives a FilterCount of 0.
                bool typeMatching = false;
                if (searchTypes.Length > 0)
                {
                    // Types are compared ignoring case, as Reload groups them; so is the name.
                    typeMatching = searchTypes.Any(t => string.Equals(t, item.Type, StringComparison.OrdinalIgnoreCase));
                }

                return nameMatching && typeMatching;
            };
            // Counts the items the filtered view yields.
            FilterCount = collection.Cast<ItemDataModel>().Count();
        }

        /// <summary>
        /// Checks every type and re-runs Search, because the filter holds its own copy of the
        /// checked types.
        /// </summary>
        private void SelectAllFilters()
        {
            foreach (var item in _itemTypes)
            {
                item.IsChecked = true;
            }
            Search();
        }

        /// <summary>
        /// Unchecks every type and re-runs Search, leaving no item visible.
        /// </summary>
        private void ClearAllFilters()
        {
            foreach (var item in _itemTypes)
            {
                item.IsChecked = false;
            }
            Search();
        }

        /// <summary>
        /// Opens the index file's folder with explorer.exe, or shows the panel when no index path
        /// is set.
        /// </summary>
        private void ShowDirectory()
        {
            if (string.IsNullOrEmpty(_optionViewModel.IndexFileName)) {
                ShowModalPanel();
                return;
            }

            // For example, an index at C:\help\index.xml opens explorer.exe with the argument
            // C:\help.
            var info = new CommandLineInfo("explorer.exe") {
                Arguments = Path.GetDirectoryName(_optionViewModel.IndexFileName)
            };
            _commandLineClient.RunAsync(info);
        }

        private void ShowModalPanel()
        {
            IsIndexFileNameInvalid = true;
        }

        private void HideModalPanel()
        {
            IsIndexFileNameInvalid = false;
        }

        /// <summary>
        /// Uses the current item of the filtered default view; when there is none, nothing happens.
        /// </summary>
        public void DisplayInBrowser()
        {
            var item = (ItemDataModel)CollectionViewSource.GetDefaultView(_items).CurrentItem;
            if (item == null)
                return;

            try
            {
                // The index path must be absolute here, since the Uri constructor takes it as a base
                // address; a relative path or a malformed link shows the error.
                var uri = new Uri(new Uri(_optionViewModel.IndexFileName), item.Item.Uri);
                _browserService.OpenUri(uri);
            }
            catch (Exception)
            {
                _messageService.ShowError("Cannot display uri.");
            }
        }

        /// <summary>
        /// Returns the live collection itself, so changes made through it show up in the view.
        /// </summary>
        public IList<ItemDataModel> Items
        {
            get { return _items; }
        }

        public IList<ItemTypeDataModel> ItemTypes
        {
            get { return _itemTypes; }
        }

        public int FilterCount
        {
            get { return _filterCount; }
            // Raises PropertyChanged on every set, even when the value is the same.
            set { 
                _filterCount = value;
                RaisePropertyChanged("FilterCount");
            }
        }

        public int TotalCount
        {
            get { return _totalCount; }
            set { 
                _totalCount = value;
                RaisePropertyChanged("TotalCount");
            }
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            set { 
                _isLoading = value;
                RaisePropertyChanged("IsLoading");
            }
        }

        public bool IsIndexFileNameInvalid
        {
            get { return _isIndexFileNameInvalid; }
            set { 
                _isIndexFileNameInvalid = value;
                RaisePropertyChanged("IsIndexFileNameInvalid");
            }
        }

        public string SearchText
        {
            get { return _searchText; }
            set { 
                _searchText = value;
                RaisePropertyChanged("SearchText");
            }
        }

        /// <summary>
        /// Each command is created on first access and cached, so bindings always get the same
        /// instance.
        /// </summary>
        public ICommand LoadCommand
        {
            get
            {
                if (_loadCommand == null)
                    _loadCommand = new RelayCommand(() => Reload());
                return _loadCommand;
            }
        }

        public ICommand SearchCommand
        {
            get
            {
                if (_searchCommand == null)
                    _searchCommand = new RelayCommand(() => Search());
                return _searchCommand;
            }
        }

        public ICommand SelectAllFiltersCommand
        {
            get
            {
                if (_selectAllFiltersCommand == null)
                    _selectAllFiltersCommand = new RelayCommand(() => SelectAllFilters());
                return _selectAllFiltersCommand;
            }
        }

        public ICommand ClearAllFiltersCommand
        {
            get
            {
                if (_clearAllFiltersCommand == null)
                    _clearAllFiltersCommand = new RelayCommand(() => ClearAllFilters());
                return _clearAllFiltersCommand;
            }
        }

        public ICommand ShowDirectoryCommand
        {
            get
            {
                if (_showDirectoryCommand == null)
                    _showDirectoryCommand = new RelayCommand(() => ShowDirectory());
                return _showDirectoryCommand;
            }
        }

        public ICommand ShowModalPanelCommand
        {
            get
            {
                if (_showModalPanelCommand == null)
                    _showModalPanelCommand = new RelayCommand(() => ShowModalPanel());
                return _showModalPanelCommand;
            }
        }

        public ICommand HideModalPanelCommand
        {
            get
            {
                if (_hideModalPanelCommand == null)
                    _hideModalPanelCommand = new RelayCommand(() => HideModalPanel());
                return _hideModalPanelCommand;
            }
        }

        public ICommand DisplayInBrowserCommand
        {
            get
            {
                if (_displayInBrowserCommand == null)
                    _displayInBrowserCommand = new RelayCommand(() => DisplayInBrowser());
                return _displayInBrowserCommand;
            }
        }
    }
}
