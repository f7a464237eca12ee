/*
 * Tests DictionaryLibrary over an internal .dic and an external .dico dictionary written to a
 * temporary folder, each added under its file name. The tests expect an entry's framework name to
 * be its file name without extension.
 */
using System;
using System.Linq;
using QuavaNex.VisualStudio.IDE.Application.Shell.ViewModels;
using QuavaNex.VisualStudio.IDE.Business.Shell.Documents;
using Xunit;

namespace QuavaNex.VisualStudio.IDE.Tests
{
	public class DictionaryLibraryTests : IDisposable
	{
		private readonly TempFolder _temp = new TempFolder();
		private readonly DictionaryLibrary _library = new DictionaryLibrary();

		public DictionaryLibraryTests()
		{
			// Net45.dic holds a comment, a blank line and the same FeatA line twice, once split by
			// spaces and once by tabs; Load keeps both copies.
			foreach (var fileName in new[]
			{
				_temp.Write("Net45.dic", "# feature interface library\nFeatA  IfaceA  LibA\n\nFeatA\tIfaceA\tLibA\nFeatB IfaceB LibB\n"),
				_temp.Write("Ext.dico", "FeatA IfaceA LibA\nfeatC IfaceC LibC\n")
			})
			{
				_library.AddDocument(fileName, DictionaryDocument.Load(fileName));
			}
		}

		public void Dispose()
		{
			_temp.Dispose();
		}

		[Fact]
		public void ListsTheEntriesOfInternalAndExternalDictionaries()
		{
			Assert.Equal(new[] { "FeatA", "FeatA", "FeatB" }, _library.GetInternalDictionaries().Single().Entries.Select(e => e.FeatureName));
			Assert.Equal(new[] { "FeatA", "featC" }, _library.GetExternalDictionaries().Single().Entries.Select(e => e.FeatureName));

			// ListEntries is expected to merge both files sorted by feature and then framework,
			// giving an identical entry once: Net45's repeated FeatA line appears a single time.
			Assert.Equal(
				new[] { "FeatA IfaceA LibA Ext", "FeatA IfaceA LibA Net45", "FeatB IfaceB LibB Net45", "featC IfaceC LibC Ext" },
				_library.ListEntries().Select(e => String.Join(" ", e.FeatureName, e.InterfaceName, e.LibraryName, e.FrameworkName)));
		}

		[Fact]
		public void FiltersEntriesBySearchMode()
		{
			// Searches ignore case: "feata" matches FeatA in both files, one entry per framework.
			Assert.Equal(new[] { "Ext", "Net45" }, _library.FilterEntries(new SearchInfo("feata", SearchMode.OnFeature)).Select(e => e.FrameworkName));
			Assert.Equal(new[] { "featC" }, _library.FilterEntries(new SearchInfo("libc", SearchMode.OnLibrary)).Select(e => e.FeatureName));
			Assert.Equal(new[] { "FeatB" }, _library.FilterEntries(new SearchInfo("IfaceB", SearchMode.OnInterface)).Select(e => e.FeatureName));
			// "NET" matches the framework name Net45, whose two distinct entries are counted.
			Assert.Equal(2, _library.FilterEntries(new SearchInfo("NET", SearchMode.OnFramework)).Count());
			Assert.Equal(new[] { "featC" }, _library.FilterEntries(new SearchInfo("IfaceC", SearchMode.OnAny)).Select(e => e.FeatureName));
			Assert.Equal(new[] { "featC" }, _library.FilterEntries(new SearchInfo("ifacec", SearchMode.OnAny)).Select(e => e.FeatureName));
			// A lone space is expected to match all four entries.
			Assert.Equal(4, _library.FilterEntries(new SearchInfo(" ", SearchMode.OnAny)).Count());
		}
	}
}
