/*
 * Declares the workspace service the shell drives: it holds the current workspace and raises an
 * event when that changes. It also takes both architectures and lists prerequisites, the help
 * index and the dictionaries.
 */
using System;
using System.Collections.Generic;
using QuavaNex.VisualStudio.Common.Foundation;
using QuavaNex.VisualStudio.IDE.Business.Local.Model;

namespace QuavaNex.VisualStudio.IDE.Business.Local.Services
{
	/// <summary>
	/// The current workspace with its build-time and run-time architectures.
	/// </summary>
	public interface IWorkspaceService
	{
		Workspace CurrentWorkspace { get; }

		event EventHandler CurrentWorkspaceChanged;

		void SetWorkspace(Workspace workspace);

		void SetBuildTimeArchitecture(string architecture);

		void SetRunTimeArchitecture(string architecture);

		IReadOnlyList<string> GetPrerequisites();

		FileInfo GetIndex();

		IEnumerable<FileInfo> EnumerateDictionaries();
	}
}
