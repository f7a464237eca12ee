/*
 * Test doubles of the shell's services. FileService and DataService declare no members of their
 * own. MessageService appends every warning, error and question to Messages and answers each
 * question with Answer. FileDialogService returns whatever Result a test last set, and
 * BrowserService ignores the URI it is given.
 */
using System;
using System.Collections.Generic;
using QuavaNex.VisualStudio.Common.Application.Services;
using QuavaNex.VisualStudio.Common.Foundation.Services;
using QuavaNex.VisualStudio.IDE.Infrastructure.Local.Services;

namespace QuavaNex.VisualStudio.IDE.Tests
{
	// The IDE's services, which its shell hands in, as a test gives them.

	public class FileService : IFileService
	{
	}

	public class DataService : IWsDataService
	{
	}

	public class MessageService : IMessageService
	{
		/// <summary>
		/// All three message methods add to this one list, so a test can check both the order and
		/// the count of the messages shown.
		/// </summary>
		public readonly List<string> Messages = new List<string>();

		public bool Answer { get; set; }

		public void ShowWarning(string message)
		{
			Messages.Add(message);
		}

		public void ShowError(string message)
		{
			Messages.Add(message);
		}

		public bool ShowYesNoQuestion(string message)
		{
			Messages.Add(message);
			return Answer;
		}
	}

	public class FileDialogService : IFileDialogService
	{
		public FileDialogResult Result { get; set; }

		public FileDialogResult ShowOpenFileDialog(FileType fileType, string defaultFileName)
		{
			return Result;
		}
	}

	public class BrowserService : IBrowserService
	{
		public void OpenUri(Uri uri)
		{
		}
	}
}
