/*
 * Backs a dialog that lets the user pick a help index .htm file and closes itself through the
 * RequestClose event. Browse fills BrowsePath from an open-file dialog. Save checks that path and,
 * on success, copies it into IndexFileName before closing with a true result, while Cancel clears
 * BrowsePath and closes with false. Callers should read IndexFileName only after a true result,
 * since cancelling leaves any earlier value in place.
 */
using System;
using System.Windows.Input;
using QuavaNex.VisualStudio.Common.Application.Services;
using QuavaNex.VisualStudio.Common.Application.ViewModels;
using QuavaNex.VisualStudio.Common.Foundation;
using FileInfo = QuavaNex.VisualStudio.Common.Foundation.FileInfo;

namespace QuavaNex.VisualStudio.IDE.Application.Shell.ViewModels
{
    public class HelpViewerOptionViewModel : ObservableObject, IClosableViewModel
    {
        private readonly IFileDialogService _fileDialogService;

        private readonly IMessageService _messageService;

        private string _indexFileName;

        private string _browsePath;

        private RelayCommand _browseCommand;

        private RelayCommand _saveCommand;

        private RelayCommand _cancelCommand;

        public HelpViewerOptionViewModel(IFileDialogService fileDialogService, IMessageService messageService)
        {
            if (fileDialogService == null)
                throw new ArgumentNullException("fileDialogService");

            if (messageService == null)
                throw new ArgumentNullException("messageService");

            this._fileDialogService = fileDialogService;
            this._messageService = messageService;
        }

        public string IndexFileName
        {
            get
            {
                return this._indexFileName;
            }

            set
            {
                this._indexFileName = value;
                this.RaisePropertyChanged("IndexFileName");
            }
        }

        public string BrowsePath
        {
            get
            {
                return this._browsePath;
            }

            set
            {
                this._browsePath = value;
                this.RaisePropertyChanged("BrowsePath");
            }
        }

        public ICommand BrowseCommand
        {
            get
            {
                // Each command is created on first access and cached, so bindings and later reads
                // get the same instance.
                return this._browseCommand ?? (this._browseCommand = new RelayCommand(() => this.Browse()));
            }
        }

        public ICommand SaveCommand
        {
            get
            {
                return this._saveCommand ?? (this._saveCommand = new RelayCommand(() => this.Save()));
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return this._cancelCommand ?? (this._cancelCommand = new RelayCommand(() => this.Cancel()));
            }
        }

        private void Browse()
        {
            var type = new FileType("Type description", ".htm");
            FileDialogResult result = this._fileDialogService.ShowOpenFileDialog(type, "visidx.txt.htm");
            // When the dialog result is not valid, BrowsePath keeps its previous value.
            if (result.IsValid)
            {
                this.BrowsePath = result.FileName;
            }
        }

        private void Save()
        {
            // A blank path does nothing: the dialog stays open and no close is requested.
            if (string.IsNullOrWhiteSpace(this.BrowsePath))
                return;

            var fileInfo = new FileInfo(this.BrowsePath);

            if (!fileInfo.Exists)
            {
                bool cancelBrowse =
                    this._messageService.ShowYesNoQuestion(
                        "The path is invalid. Do you want to cancel the browse operation?");
                // Answering no leaves the dialog open with the bad path so the user can browse
                // again, while yes clears it and closes with a false result.
                if (cancelBrowse)
                {
                    this.BrowsePath = "";
                    OnRequestClose(new DialogResultEventArgs(false));
                }
            }
            else
            {
                this.IndexFileName = this.BrowsePath;
                OnRequestClose(new DialogResultEventArgs(true));
            }
        }

        private void Cancel()
        {
            this.BrowsePath = "";
            OnRequestClose(new DialogResultEventArgs(false));
        }

        protected virtual void OnRequestClose(DialogResultEventArgs dialogResult)
        {
            // Copying the handler first means a subscriber removed between the null check and the
            // call cannot cause a NullReferenceException.
            var handler = this.RequestClose;
            if (handler != null)
                handler(this, dialogResult);
        }

        /// <summary>
        /// Carries the dialog result: true only from a successful Save, and false from Cancel or
        /// from abandoning an invalid path.
        /// </summary>
        public event EventHandler<DialogResultEventArgs> RequestClose;
    }
}
