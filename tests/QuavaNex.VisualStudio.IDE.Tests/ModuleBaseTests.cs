/*
 * Tests ModuleBase on a temporary workspace ws whose Prerequisites.txt names ../pre, so modules
 * are looked up in both ws and pre. ModA.m in framework FwA declares its link targets in
 * LinkWith.txt. The tests check which declarations resolve to module folders, and where the
 * module's DLL and its imports are read from.
 */
using System;
using System.IO;
using System.Linq;
using QuavaNex.VisualStudio.IDE.Business.Shell.Model;
using Xunit;

namespace QuavaNex.VisualStudio.IDE.Tests
{
	/// <summary>
	/// The module side of the dependency tool, whose view model uses WPF.
	/// </summary>
	public class ModuleBaseTests : IDisposable
	{
		private readonly TempFolder _temp = new TempFolder();
		private readonly ModuleBase _module;

		public ModuleBaseTests()
		{
			_temp.Folder("ws/win_b64");
			_temp.Folder("pre/win_b64");
			_temp.Write("ws/ToolsData/Prerequisites.txt", "../pre\n");
			// The blank line is dropped from the declarations. "modc" still resolves to ModC.m,
			// and "Missing" has no folder, so it is declared but not linked.
			_temp.Write("ws/FwA/ModA.m/LinkWith.txt", "ModB\n\nmodc\nMissing\n");
			_temp.Folder("pre/FwB/ModB.m");
			_temp.Folder("pre/FwC/ModC.m");
			// ModC.m exists in both ws and pre, and the test expects the ws copy. ModB.m exists
			// only in pre.
			_temp.Folder("ws/FwC/ModC.m");
			_temp.Folder("ws/FwC/ModD");

			var workspace = new Workspace(Path.Combine(_temp.Path, "ws"));
			_module = new ModuleBase(new Framework(workspace, Path.Combine(workspace.Path, "FwA")), "ModA.m");
		}

		public void Dispose()
		{
			_temp.Dispose();
		}

		[Fact]
		public void FindsDeclaredAndLinkedModules()
		{
			Assert.Equal(new[] { "ModB", "modc", "Missing" }, _module.GetDeclarations("win_b64"));

			var linked = _module.GetLinkedModules("win_b64").ToList();
			Assert.Equal(new[] { "FwB/ModB.m", "FwC/ModC.m" }, linked.Select(m => m.Framework.Name + "/" + m.Name));
			Assert.Equal(new[] { "pre", "ws" }, linked.Select(m => Path.GetFileName(Path.GetDirectoryName(m.Framework.Path))));
			// A module found under pre still reports ws as its Framework.Workspace.
			Assert.Equal("ws", linked[0].Framework.Workspace.Name);
		}

		[Fact]
		public void ReadsTheImportsOfTheBuildOutput()
		{
			// The output path is ws/win_b64/code/bin followed by the module name without ".m" plus
			// ".dll". Before that file exists, GetDependencies throws an IOException.
			var output = _module.GetBuildOutput("win_b64");
			Assert.Equal(Path.Combine(_temp.Path, "ws/win_b64/code/bin/ModA.dll"), output.FullName);
			Assert.ThrowsAny<IOException>(() => _module.GetDependencies("win_b64"));

			_temp.Folder("ws/win_b64/code/bin");
			File.Copy(typeof(ModuleBase).Assembly.Location, output.FullName);

			// Once a managed assembly is copied to the output path, its imports include
			// mscoree.dll.
			Assert.Contains("mscoree.dll", _module.GetDependencies("win_b64"), StringComparer.OrdinalIgnoreCase);
		}
	}
}
