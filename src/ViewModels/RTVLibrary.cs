using System;
using System.Collections.Generic;
using QuavaNex.VisualStudio.IDE.Business.Shell.Documents;
using System.Linq;
using QuavaNex.VisualStudio.Common.Foundation;

namespace QuavaNex.VisualStudio.IDE.Application.Shell.ViewModels
{
    /// <summary>
    /// An enumeration that leads the tools search options.
    /// </summary>
    public enum RTVSearchMode
    {
        /// <summary>
        /// Numbering starts at 1, so default(RTVSearchMode) is 0, which is not a named mode.
        /// </summary>
        OnBuildDate = 1,
        OnFilePath,
        OnFramework,
        OnAny
    }

    /// <summary>
    /// Defines a search information data binding object.
    /// </summary>
    public class RTVSearchInfo : IEquatable<RTVSearchInfo>
    {
        private readonly string _text;
        /// <summary>
        /// Gets the text.
        /// </summary>
        /// <value>The text.</value>
        public string Text => _text;

        private readonly RTVSearchMode _mode;
        /// <summary>
        /// Gets the mode.
        /// </summary>
        /// <value>The mode.</value>
        public RTVSearchMode Mode => _mode;

        /// <summary>
        /// Initializes a new instance of the <see cref="RTVSearchInfo"/> class.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="mode">The mode.</param>
        public RTVSearchInfo(string text, RTVSearchMode mode)
        {
            _text = text;
            _mode = mode;
        }

        /// <summary>
        /// Empty has null Text and the OnAny mode, and it equals any other instance with null Text
        /// and OnAny.
        /// </summary>
        public static readonly RTVSearchInfo Empty = new RTVSearchInfo(null, RTVSearchMode.OnAny);

        public override string ToString()
        {
            return $"{Text} on {Mode}";
        }

        /// <summary>
        /// Returns true if <paramref name="obj" /> and this instance are the same type and represent the same value; otherwise, false.
        /// </summary>
        /// <returns>
        /// true if <paramref name="obj" /> is the same type and represents the same value; otherwise, false.
        /// </returns>
        /// <param name="obj">Another object to compare to. </param>
        public override bool Equals( object obj )
        {
            // Instances of derived types also pass this check and are compared by Text and Mode
            // only.
            if ( obj is RTVSearchInfo )
                return Equals( (RTVSearchInfo)obj );

            return false;
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            // Overflow wraps instead of throwing, which is what the multiply-and-add hash expects.
            unchecked
            {
                int hash = 17;
                // A null Text adds 0, so Empty hashes as 17 * 23 = 391, then 391 * 23 + 4 = 8997
                // for OnAny.
                hash = hash * 23 + ( Text == null ? 0 : Text.GetHashCode() );
                hash = hash * 23 + Mode.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other" /> parameter; otherwise, false.
        /// </returns>
        /// <param name="other">An object to compare with this object.</param>
        public bool Equals( RTVSearchInfo other )
        {
            // A null argument is never equal, and the same reference is always equal.
            if ( ReferenceEquals( null, other ) )
                return false;
            if ( ReferenceEquals( this, other ) )
                return true;

            // The static object.Equals handles a null Text on either side, so two null Texts
            // compare as equal.
            if ( !Equals( other.Text, Text ) )
                return false;
            if ( !Equals( other.Mode, Mode ) )
                return false;

            return true;
        }
    }

    public class RTVLibrary
    {
        private readonly Dictionary<string, RTVByFwDocument> _documentsByName; 
        protected Dictionary<string, RTVByFwDocument> DocumentsByName => _documentsByName;

        /// <summary>
        /// The dictionary itself is exposed, so callers that cast it back can change it.
        /// </summary>
        public IReadOnlyCollection<KeyValuePair<string, RTVByFwDocument>> Documents => DocumentsByName; 


        public RTVLibrary()
        {
            _documentsByName = new Dictionary<string, RTVByFwDocument>();
        }

        public void AddDocument( string key, RTVByFwDocument document )
        {
            // Dictionary.Add throws on a duplicate or null key, so a key can be added only once
            // until it is removed.
            DocumentsByName.Add( key, document );
        }

        public bool RemoveDocument( string key ) 
        {
            // Returns false when the key is not present, and nothing changes.
            return DocumentsByName.Remove( key );
        }

        public void ClearDocuments()
        {
            DocumentsByName.Clear();
        }

        public IEnumerable<RTVByFwDocument> GetDictionaries()
        {
            return DocumentsByName.Select( x => x.Value );
        }

        public IEnumerable<RTVViewModel> FilterEntriesOnFilePath( string text )
        {
            if ( text == null )
                throw new ArgumentNullException( nameof( text ) );

            // Null text throws, but empty or whitespace-only text returns every entry unfiltered.
            return
                (!string.IsNullOrWhiteSpace( text )) ? ListEntries().Where( x => x.FilePath.IndexOf( text, StringComparison.OrdinalIgnoreCase ) >= 0 ) : ListEntries();
        }

        private IEnumerable<RTVViewModel> FilterEntriesOnBuildDate( string text )
        {
            if ( text == null )
                throw new ArgumentNullException( nameof( text ) );

            return
                (!string.IsNullOrWhiteSpace( text ))
                    ? ListEntries().Where( x => x.BuildDate.IndexOf( text, StringComparison.OrdinalIgnoreCase ) >= 0 )
                    : ListEntries();
        }

        private IEnumerable<RTVViewModel> FilterEntriesOnFramework( string text )
        {
            if ( text == null )
                throw new ArgumentNullException( nameof( text ) );

            return
                (!string.IsNullOrWhiteSpace( text ))
                    ? ListEntries().Where( x => x.FrameworkName.IndexOf( text, StringComparison.OrdinalIgnoreCase ) >= 0 )
                    : ListEntries();
        }

        private IEnumerable<RTVViewModel> FilterEntriesOnAny( string text )
        {
            if ( text == null )
                throw new ArgumentNullException( nameof( text ) );

            return
                (!string.IsNullOrWhiteSpace( text ))
                    ? ListEntries().Where(
                        x =>
                            x.FrameworkName.IndexOf( text, StringComparison.OrdinalIgnoreCase ) >= 0 ||
                            x.BuildDate.IndexOf( text, StringComparison.OrdinalIgnoreCase ) >= 0 ||
                            x.FilePath.IndexOf( text, StringComparison.OrdinalIgnoreCase ) >= 0
                        )
                    : ListEntries();
        }

        public IEnumerable<RTVViewModel> SelectedEntries()
        {
            // Selection is read from the document entries each time, not from rows handed out
            // earlier by ListEntries.
            return ListEntries().Where( x => x.Selection );
        }

        public IEnumerable<RTVViewModel> ListEntries()
        {
            // Duplicates are removed within each document only, so the same file, framework and
            // build date from two documents still give two rows.
            return this.Documents
                .SelectMany( x => x.Value.Entries.GroupBy( e => new { e.Framework, e.BuildDate, e.FilePath } ).Select( g => g.First() ),
                    ( document, entry ) => new RTVViewModel
                    {
                        BuildDate = entry.BuildDate,
                        FilePath = entry.FilePath,
                        FrameworkName = entry.Framework,
                        Selection = entry.Selection 
                    } )
                .OrderBy( x => x.FilePath )
                .ThenBy( x => x.FrameworkName )
                .ThenBy( x => x.BuildDate )
                .ThenBy( x => x.Selection );
        }

        public IEnumerable<RTVViewModel> FilterEntries( RTVSearchInfo searchInfo )
        {
            // Only the search object is checked here, and each filter method then rejects a null
            // Text.
            if ( searchInfo == null )
                throw new ArgumentNullException( nameof( searchInfo ) );
            
            switch ( searchInfo.Mode )
            {
                case RTVSearchMode.OnBuildDate:
                    return FilterEntriesOnBuildDate( searchInfo.Text );

                case RTVSearchMode.OnFilePath:
                    return FilterEntriesOnFilePath( searchInfo.Text );

                case RTVSearchMode.OnFramework:
                    return FilterEntriesOnFramework( searchInfo.Text );

                case RTVSearchMode.OnAny:
                    return FilterEntriesOnAny( searchInfo.Text );
                
                // A mode value outside the enumeration yields no rows rather than an error.
                default:
                    return Enumerable.Empty<RTVViewModel>();
            }
        }
    }

    /// <summary>
    /// An element member to bind on datagrid.
    /// </summary>
    public class RTVViewModel : ObservableObject
    {
        private bool _selection;
        /// <summary>
        /// Gets or sets the entry selection.
        /// </summary>
        /// <value>The selection.</value>
        public bool Selection
        {
            get
            {
                return _selection;
            }

            set
            {
                _selection = value;
                RaisePropertyChanged( nameof( Selection ) );
            }
        }

        private string _buildDate;
        /// <summary>
        /// Gets or sets the date in wich the binary file was built.
        /// </summary>
        /// <value>The date.</value>
        public string BuildDate
        {
            get
            {
                return _buildDate;
            }

            set
            {
                _buildDate = value;
                RaisePropertyChanged( nameof( BuildDate ) );
            }
        }

        private string _filePath;
        /// <summary>
        /// Gets or sets the file path for the element.
        /// </summary>
        /// <value>The path.</value>
        public string FilePath
        {
            get
            {
                return _filePath;
            }

            set
            {
                _filePath = value;
                RaisePropertyChanged( nameof( FilePath ) );
            }
        }

        private string _frameworkName;
        /// <summary>
        /// Gets or sets the framework name of the binary file.
        /// </summary>
        /// <value>The framework name.</value>
        public string FrameworkName
        {
            get
            {
                return _frameworkName;
            }

            set
            {
                _frameworkName = value;
                RaisePropertyChanged( nameof( FrameworkName ) );
            }
        }
    }
}
