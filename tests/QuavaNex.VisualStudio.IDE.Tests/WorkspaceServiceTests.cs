/*
 * Tests WorkspaceService on a temporary workspace set up with the win_b64 architecture. Its
 * Prerequisites.txt lists pre1, a folder that only has linux_a64, and pre2, with a blank line in
 * the list. The expected prerequisites are ws, pre1 and pre2, in that order. With an index in both
 * pre1 and pre2, pre1's copy is returned. Dictionaries are the .dic and .dico files under
 * win_b64/code/dictionary, and a file name found in ws is taken over the same name in a
 * prerequisite. A service with no workspace set throws on every query.
 */
using System;
using System.IO;
using System.Linq;
using QuavaNex.VisualStudio.IDE.Application.Local.Services;
using QuavaNex.VisualStudio.IDE.Business.Local.Model;
using QuavaNex.VisualStudio.IDE.Business.Shell.Documents;
using Xunit;

namespace QuavaNex.VisualStudio.IDE.Tests
{
	public class WorkspaceServiceTests : IDisposable
	{
		private readonly TempFolder _temp = new TempFolder();
		private readonly WorkspaceService _service = new WorkspaceService(new FileService(), new DataService());

		/// <summary>
		/// Holds a header row and two entries. The names and descriptions contain HTML entities,
		/// and the first cell of each entry links to its page.
		/// </summary>
		private const string Index = "<table>\n<tr><th>Name</th><th>Type</th><th>Framework</th><th>Description</th></tr>\n"
			+ "<tr><td><a href=\"CAT/List.htm\">CATListOf&lt;T&gt;</a></td><td>Class</td><td>CATSystem</td><td>A list &amp; more</td></tr>\n"
			+ "<tr><td><a href=\"CAT/Str.htm\">CATString</a></td><td>Class</td><td>CATSystem</td><td>A string</td></tr>\n</table>\n";

		public WorkspaceServiceTests()
		{
			// ws names pre1, a folder without the architecture, then pre2.
			_temp.Folder("ws/win_b64");
			_temp.Folder("pre1/win_b64");
			_temp.Folder("pre2/win_b64");
			_temp.Folder("noarch/linux_a64");
			_temp.Write("ws/ToolsData/Prerequisites.txt", "../pre1\n\n" + Path.Combine(_temp.Path, "noarch") + "\n../pre2\n");

			_service.SetWorkspace(new Workspace(Path.Combine(_temp.Path, "ws")));
			_service.SetBuildTimeArchitecture("win_b64");
		}

		public void Dispose()
		{
			_temp.Dispose();
		}

		[Fact]
		public void OpensWorkspaceWithPrerequisitesIndexAndDictionaries()
		{
			_temp.Write("pre1/Doc/generated/refman/visidx.txt.htm", Index);
			_temp.Write("pre2/CAADoc/Doc/generated/refman/visidx.txt.htm", Index);
			_temp.Write("ws/win_b64/code/dictionary/A.dic", "");
			_temp.Write("ws/win_b64/code/dictionary/notes.txt", "");
			_temp.Write("pre1/win_b64/code/dictionary/A.dic", "");
			_temp.Write("pre1/win_b64/code/dictionary/B.dico", "");

			var changed = 0;
			_service.CurrentWorkspaceChanged += (sender, e) => changed++;
			// The handler is attached after the constructor's own SetWorkspace, so the count
			// covers only this call.
			_service.SetWorkspace(new Workspace(Path.Combine(_temp.Path, "ws")));
			Assert.Equal(1, changed);

			// The workspace comes first. The blank line and the folder without win_b64 are both
			// skipped.
			Assert.Equal(new[] { "ws", "pre1", "pre2" }, _service.GetPrerequisites().Select(Path.GetFileName));
			Assert.Equal(Path.Combine(_temp.Path, "pre1/Doc/generated/refman/visidx.txt.htm"), _service.GetIndex().FullName);

			var dictionaries = _service.EnumerateDictionaries().OrderBy(file => file.Name).ToList();
			// notes.txt is left out. A.dic appears only once, taken from ws and not from pre1.
			Assert.Equal(new[] { "A.dic", "B.dico" }, dictionaries.Select(file => file.Name));
			Assert.Equal(Path.Combine(_temp.Path, "ws/win_b64/code/dictionary/A.dic"), dictionaries[0].FullName);
		}

		[Fact]
		public void NoIndexIsNullAndNoWorkspaceThrows()
		{
			// With no visidx.txt.htm in any prerequisite, GetIndex returns null.
			Assert.Null(_service.GetIndex());

			var empty = new WorkspaceService(new FileService(), new DataService());
			// Each query throws a plain Exception when no workspace has been set.
			Assert.Throws<Exception>(() => empty.GetPrerequisites());
			Assert.Throws<Exception>(() => empty.GetIndex());
			Assert.Throws<Exception>(() => empty.EnumerateDictionaries());
		}

		[Fact]
		public void LoadsTheIndexFoundInTheWorkspace()
		{
			_temp.Write("pre2/CAADoc/Doc/generated/refman/visidx.txt.htm", Index);

			// Only pre2 has an index here, under CAADoc/Doc, so the lookup also searches that
			// path.
			var document = IndexDocument.Load(_service.GetIndex().FullName);

			var entries = document.Entries.ToList();
			Assert.Equal(2, entries.Count);
			// Entities are decoded, so "&lt;T&gt;" becomes "<T>" and "&amp;" becomes "&". Uri is
			// taken from the link's href, and the header row yields no entry.
			Assert.Equal("CATListOf<T>", entries[0].Name);
			Assert.Equal("Class", entries[0].Type);
			Assert.Equal("CATSystem", entries[0].Framework);
			Assert.Equal("A list & more", entries[0].Description);
			Assert.Equal("CAT/List.htm", entries[0].Uri);
			Assert.Equal("CATString", entries[1].Name);
		}
	}
}
