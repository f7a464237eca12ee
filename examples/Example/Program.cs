/*
 * Runs the workspace tools once from the command line. It opens the workspace named by the first
 * argument and sets the build-time architecture from the second, then prints its prerequisite
 * folders and the help index with an entry count per type. It then loads the dictionaries and
 * prints their entries that match the optional search text, followed by the DevOps build-machine
 * settings and job logs. Every step reads from the one workspace object and the workspace service
 * set up before the first query.
 */
using System;
using System.IO;
using System.Linq;

using QuavaNex.VisualStudio.Common.Foundation.Services;
using QuavaNex.VisualStudio.IDE.Application.Local.Services;
using QuavaNex.VisualStudio.IDE.Application.Shell.ViewModels;
using QuavaNex.VisualStudio.IDE.Business.Local.Model;
using QuavaNex.VisualStudio.IDE.Business.Shell.Documents;
using QuavaNex.VisualStudio.IDE.Infrastructure.Local.Services;

namespace Example
{
	/// <summary>
	/// Opens a workspace as the IDE shell does and prints what the workspace tools find in it.
	/// Usage: Example.exe WORKSPACE ARCHITECTURE [SEARCH TEXT]
	/// </summary>
	internal static class Program
	{
		// The shell's services that the workspace service is handed.
		private class FileService : IFileService
		{
		}

		/// <summary>
		/// Like FileService, an empty implementation, since the interface declares no members.
		/// </summary>
		private class DataService : IWsDataService
		{
		}

		private static int Main(string[] args)
		{
			// With fewer than two arguments the usage is printed and the exit code is 1; the third
			// argument is optional.
			if (args.Length < 2)
			{
				Console.Error.WriteLine("Usage: Example.exe WORKSPACE ARCHITECTURE [SEARCH TEXT]");
				return 1;
			}

			// The shell opens a workspace by its full path.
			var workspace = new Workspace(Path.GetFullPath(args[0]));
			var service = new WorkspaceService(new FileService(), new DataService());
			service.SetWorkspace(workspace);
			service.SetBuildTimeArchitecture(args[1]);

			Console.WriteLine("Workspace {0}, prerequisites:", workspace.Name);
			foreach (var folder in service.GetPrerequisites())
			{
				Console.WriteLine("  {0}", folder);
			}

			// GetIndex can return null, and then the index is reported as none and never loaded.
			var index = service.GetIndex();
			Console.WriteLine("Help index: {0}", index == null ? "none" : index.FullName);
			if (index != null)
			{
				// Counts the parsed rows per type cell; for example, rows typed A, A and B print
				// "A: 2" and "B: 1".
				foreach (var type in IndexDocument.Load(index.FullName).Entries.GroupBy(entry => entry.Type))
				{
					Console.WriteLine("  {0}: {1}", type.Key, type.Count());
				}
			}

			var library = new DictionaryLibrary();
			Console.WriteLine("Dictionaries:");
			foreach (var file in service.EnumerateDictionaries())
			{
				Console.WriteLine("  {0}", file.FullName);
				// Each dictionary is registered under its full path; DictionaryDocument.Load
				// expects at least three fields on every line it keeps.
				library.AddDocument(file.FullName, DictionaryDocument.Load(file.FullName));
			}

			// Without a third argument the search text is empty; the OnAny mode searches all
			// columns.
			var search = new SearchInfo(args.Length > 2 ? args[2] : "", SearchMode.OnAny);
			Console.WriteLine("Entries matching \"{0}\":", search.Text);
			foreach (var entry in library.FilterEntries(search))
			{
				Console.WriteLine("  {0} {1} {2} ({3})", entry.FeatureName, entry.InterfaceName, entry.LibraryName, entry.FrameworkName);
			}

			var settings = new DeclareDevOpsViewModel(workspace);
			Console.WriteLine("Build machine: {0} ({1}), user {2}, target {3}, service {4}, packaging {5}",
				settings.UnixComputer, settings.VMType, settings.UnixUser, settings.OsTargeted, settings.CurrentService, settings.packagingPath);

			var manager = new DevOpsMngrViewModel(workspace);
			Console.WriteLine("Job logs:");
			// A null log is left out of the listing.
			foreach (var log in new[] { manager.SyncFileInfo, manager.ReleaseFileInfo, manager.DeployFileInfo }.Where(log => log != null))
			{
				Console.WriteLine("  {0}: {1}, {2}", log.Name, log.ReturnCode, String.Join("; ", log.DisplayedChain));
			}

			return 0;
		}
	}
}
