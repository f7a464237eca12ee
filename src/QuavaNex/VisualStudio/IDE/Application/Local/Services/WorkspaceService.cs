/*
 * Holds the current workspace and the build-time and run-time architectures, and derives from them
 * where documentation index and dictionary files lie. Setting the workspace raises
 * CurrentWorkspaceChanged, and the same stored workspace is also exposed through the shell-side
 * interface. GetPrerequisites, GetIndex and EnumerateDictionaries throw when no workspace is set.
 * They search the workspace's prerequisite directories for whatever BuildTimeArchitecture holds,
 * which is null until SetBuildTimeArchitecture runs. Two command prompt clients, one per
 * architecture role, are created once in the constructor and live as long as the service.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using QuavaNex.VisualStudio.Common.Foundation;
using QuavaNex.VisualStudio.Common.Foundation.Services;
using QuavaNex.VisualStudio.Common.Infrastructure.CommandLine;
using QuavaNex.VisualStudio.IDE.Business.Local.Model;
using QuavaNex.VisualStudio.IDE.Business.Local.Services;
using QuavaNex.VisualStudio.IDE.Infrastructure.Local.Services;

namespace QuavaNex.VisualStudio.IDE.Application.Local.Services
{
	public class WorkspaceService : IWorkspaceService, Business.Shell.Services.IWorkspaceService
	{
		private readonly IFileService _fileService;
		private readonly IWsDataService _dataService;

		private Workspace _workspace;

		private string _buildTimeArchitecture;
		private string _runTimeArchitecture;

		private readonly CommandPromptClient _buildTimePrompt;
		private readonly CommandPromptClient _runTimePrompt;

		public IFileService FileService
		{
			get { return _fileService; }
		}

		public IWsDataService DataService
		{
			get { return _dataService; }
		}

		public WorkspaceService(IFileService fileService, IWsDataService dataService)
		{
			if (fileService == null)
			{
				throw new ArgumentNullException("fileService");
			}

			if (dataService == null)
			{
				throw new ArgumentNullException("dataService");
			}

			_fileService = fileService;
			_dataService = dataService;

			_buildTimePrompt = new CommandPromptClient();
			_runTimePrompt = new CommandPromptClient();
		}
			
		/// <summary>
		/// The event is copied to a local first, so a handler unsubscribing between the null check
		/// and the call cannot cause a null invocation.
		/// </summary>
		protected virtual void OnCurrentWorkspaceChanged()
		{
			EventHandler handler = CurrentWorkspaceChanged;

			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		public Workspace CurrentWorkspace
		{
			get
			{
				return _workspace;
			}
			// Raises the change event on every assignment, including re-assigning the same
			// workspace or null.
			protected set
			{
				_workspace = value;

				OnCurrentWorkspaceChanged();
			}
		}

		/// <summary>
		/// Sets the workspace through the CurrentWorkspace setter, which raises
		/// CurrentWorkspaceChanged, so subscribers are told of the change.
		/// </summary>
		public void SetWorkspace(Workspace workspace)
		{
			CurrentWorkspace = workspace;
		}

		/// <summary>
		/// Only null is rejected; the value is stored without further checks.
		/// </summary>
		public void SetBuildTimeArchitecture(string architecture)
		{
			if (architecture == null)
			{
				throw new ArgumentNullException("architecture");
			}

			_buildTimeArchitecture = architecture;
		}

		public void SetRunTimeArchitecture(string architecture)
		{
			if (architecture == null)
			{
				throw new ArgumentNullException("architecture");
			}

			_runTimeArchitecture = architecture;
		}

		/// <summary>
		/// The explicit shell-side implementation returns the same stored workspace typed as the
		/// shell model's Workspace and raises nothing.
		/// </summary>
		Business.Shell.Model.Workspace Business.Shell.Services.IWorkspaceService.CurrentWorkspace
		{
			get { return _workspace; }
		}

		public string BuildTimeArchitecture
		{
			get { return _buildTimeArchitecture; }
		}

		public CommandPromptClient BuildTimePrompt
		{
			get { return _buildTimePrompt; }
		}

		public string RunTimeArchitecture
		{
			get { return _runTimeArchitecture; }
		}

		public CommandPromptClient RunTimePrompt
		{
			get { return _runTimePrompt; }
		}

		/// <summary>
		/// Only the build-time architecture selects prerequisites; the run-time architecture plays
		/// no part in any lookup here.
		/// </summary>
		public IReadOnlyList<string> GetPrerequisites()
		{
			if (CurrentWorkspace == null)
			{
				throw new Exception("No current workspace.");
			}

			return CurrentWorkspace.GetPrerequisites(BuildTimeArchitecture);
		}

		public QuavaNex.VisualStudio.Common.Foundation.FileInfo GetIndex()
		{
			if (CurrentWorkspace == null)
			{
				throw new Exception("No current workspace.");
			}

			QuavaNex.VisualStudio.Common.Foundation.FileInfo file = null;

			// Tries each prerequisite directory in order, first the deeper nested path and then
			// the shorter one. It stops at the first index file that exists and returns null if
			// none does.
			foreach (var directoryName in GetPrerequisites())
			{
				var path = new QuavaNex.VisualStudio.Common.Foundation.FileInfo(Path.Combine(directoryName, "CAADoc\\Doc\\generated\\refman\\visidx.txt.htm"));

				if (path.Exists)
				{
					file = path;

					break;
				}

				path = new QuavaNex.VisualStudio.Common.Foundation.FileInfo(Path.Combine(directoryName, "Doc\\generated\\refman\\visidx.txt.htm"));

				if (path.Exists)
				{
					file = path;

					break;
				}
			}

			return file;
		}

		public IEnumerable<QuavaNex.VisualStudio.Common.Foundation.FileInfo> EnumerateDictionaries()
		{
			if (CurrentWorkspace == null)
			{
				throw new Exception("No current workspace.");
			}

			// For each prerequisite P and build-time architecture A this builds
			// P\A\code\dictionary and keeps only existing directories; the query is lazy, so
			// existence is checked when the caller enumerates.
			var directories = GetPrerequisites()
				.Select(directoryName => new QuavaNex.VisualStudio.Common.Foundation.DirectoryInfo(Path.Combine(directoryName, String.Format("{0}\\code\\dictionary", BuildTimeArchitecture))))
				.Where(directory => directory.Exists);

			// ToLower on the full path makes both suffix checks case-insensitive; ".dico" needs
			// its own test because it does not end with ".dic".
			var files = directories.SelectMany(directory => directory.EnumerateFiles())
				.Where(file => file.FullName.ToLower().EndsWith(".dico") || file.FullName.ToLower().EndsWith(".dic"));

			// Keeps one file per name, the first in prerequisite order, so an earlier directory
			// shadows a same-named dictionary in a later one; names are grouped case-sensitively.
			return files.GroupBy(file => file.Name).Select(g => g.First());
		}

		public event EventHandler CurrentWorkspaceChanged;
	}
}
