/*
 * Keeps a set of dictionary documents keyed by path, splits them by file extension into internal
 * (.dic) and external (.dico) groups, and turns their entries into sorted, searchable rows.
 * ListEntries flattens every document's entries into EntryViewModel rows. FilterEntries picks one
 * of five private filters from the search mode, and each filter narrows that same list by
 * case-insensitive substring match. All queries are deferred LINQ over the live dictionary, so
 * they reflect the documents present when the result is enumerated, not when the method is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using QuavaNex.VisualStudio.IDE.Business.Shell.Documents;

namespace QuavaNex.VisualStudio.IDE.Application.Shell.ViewModels
{
    public class DictionaryLibrary
    {
        /// <summary>
        /// Keys are document paths: the extension of a key decides internal or external, and its
        /// file name without extension becomes each row's FrameworkName.
        /// </summary>
        private readonly Dictionary<string, DictionaryDocument> _documentsByName;

        protected Dictionary<string, DictionaryDocument> DocumentsByName
        {
            get { return this._documentsByName; }
        }

        public IReadOnlyCollection<KeyValuePair<string, DictionaryDocument>> Documents
        {
            // The dictionary itself is returned, never a copy, so callers see later adds and
            // removes through this same view.
            get { return this.DocumentsByName; }
        }

        public DictionaryLibrary()
        {
            this._documentsByName = new Dictionary<string, DictionaryDocument>();
        }

        public void AddDocument(string key, DictionaryDocument document)
        {
            // Dictionary.Add throws ArgumentException for a key already present and
            // ArgumentNullException for a null key, so an existing document is never silently
            // replaced.
            this.DocumentsByName.Add(key, document);
        }

        public bool RemoveDocument(string key)
        {
            // Returns false, and changes nothing, when the key is absent.
            return this.DocumentsByName.Remove(key);
        }

        public void ClearDocuments()
        {
            this.DocumentsByName.Clear();
        }

        public IEnumerable<DictionaryDocument> GetInternalDictionaries()
        {
            // Deferred: enumerating after AddDocument or RemoveDocument sees the new contents,
            // while changing the library during enumeration throws InvalidOperationException.
            return this.DocumentsByName.Where(x => IsInternal(x.Key)).Select(x => x.Value);
        }

        public IEnumerable<DictionaryDocument> GetExternalDictionaries()
        {
            return this.DocumentsByName.Where(x => IsExternal(x.Key)).Select(x => x.Value);
        }

        public static bool IsInternal(string path)
        {
            // The comparison is ordinal and case-sensitive, so "a.DIC" is neither internal nor
            // external. A key with any other extension falls in neither group, but its entries
            // still appear in ListEntries.
            return Path.GetExtension(path) == ".dic";
        }

        public static bool IsExternal(string path)
        {
            return Path.GetExtension(path) == ".dico";
        }

        private IEnumerable<EntryViewModel> FilterEntriesOnFeature(string text)
        {
            if (text == null)
                throw new ArgumentNullException("text");

            // Empty or whitespace-only text means no filter and returns the full list, while null
            // is rejected above.
            return !string.IsNullOrWhiteSpace(text)
                       ? ListEntries().Where(x => x.FeatureName.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
                       : ListEntries();
        }

        private IEnumerable<EntryViewModel> FilterEntriesOnInterface(string text)
        {
            if (text == null)
                throw new ArgumentNullException("text");

            return !string.IsNullOrWhiteSpace(text)
                       ? ListEntries()
                             .Where(
                                 x =>
                                 x.InterfaceName.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
                       : ListEntries();
        }

        private IEnumerable<EntryViewModel> FilterEntriesOnLibrary(string text)
        {
            if (text == null)
                throw new ArgumentNullException("text");

            return !string.IsNullOrWhiteSpace(text)
                       ? ListEntries()
                             .Where(
                                 x =>
                                 x.LibraryName.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
                       : ListEntries();
        }

        private IEnumerable<EntryViewModel> FilterEntriesOnFramework(string text)
        {
            if (text == null)
                throw new ArgumentNullException("text");

            return !string.IsNullOrWhiteSpace(text)
                       ? ListEntries()
                             .Where(
                                 x =>
                                 x.FrameworkName.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
                       : ListEntries();
        }

        private IEnumerable<EntryViewModel> FilterEntriesOnAny(string text)
        {
            if (text == null)
                throw new ArgumentNullException("text");

            // Each field is matched ignoring case, as in the single-field filters; a null field
            // throws here.
            return !string.IsNullOrWhiteSpace(text)
                       ? ListEntries()
                             .Where(
                                 x =>
                                 (x.FeatureName.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0) ||
                                 (x.InterfaceName.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0) ||
                                 (x.LibraryName.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0) ||
                                 (x.FrameworkName.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0))
                       : ListEntries();
        }

        /// <summary>
        /// Sorting by feature, interface, library, then framework buffers every row before the
        /// first is returned, and this happens each time the result is enumerated.
        /// </summary>
        public IEnumerable<EntryViewModel> ListEntries()
        {
            // Duplicates are removed within each document only: entries sharing feature, interface
            // and library keep just the first, so the same triple in two documents yields two rows
            // that differ in FrameworkName. For the key "C:\dicts\net45.dic" the rows get
            // FrameworkName "net45".
            return this.Documents
                .SelectMany(x => x.Value.Entries.GroupBy(e => new { e.FeatureName, e.InterfaceName, e.LibraryName }).Select(g => g.First()),
                  (document, entry) => new EntryViewModel { FeatureName = entry.FeatureName, InterfaceName = entry.InterfaceName, LibraryName = entry.LibraryName, FrameworkName = Path.GetFileNameWithoutExtension(document.Key) })
                .OrderBy(x => x.FeatureName).ThenBy(x => x.InterfaceName).ThenBy(x => x.LibraryName).ThenBy(x => x.FrameworkName);
        }

        public IEnumerable<EntryViewModel> FilterEntries(SearchInfo searchInfo)
        {
            if (searchInfo == null)
                throw new ArgumentNullException("searchInfo");

            // A mode not listed below yields an empty sequence rather than the full list or an
            // exception.
            switch (searchInfo.Mode)
            {
                case SearchMode.OnFeature:
                    return FilterEntriesOnFeature(searchInfo.Text);
                case SearchMode.OnInterface:
                    return FilterEntriesOnInterface(searchInfo.Text);
                case SearchMode.OnLibrary:
                    return FilterEntriesOnLibrary(searchInfo.Text);
                case SearchMode.OnFramework:
                    return FilterEntriesOnFramework(searchInfo.Text);
                case SearchMode.OnAny:
                    return FilterEntriesOnAny(searchInfo.Text);
                default:
                    return Enumerable.Empty<EntryViewModel>();
            }
        }
    }
}
