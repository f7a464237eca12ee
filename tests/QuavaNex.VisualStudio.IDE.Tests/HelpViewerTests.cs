/*
 * Tests the help viewer and its options dialog using a temporary folder, recorded messages, a
 * scripted file dialog and a command-line client that keeps what it was asked to run. xUnit builds
 * a new instance for each test, so every test starts with fresh fakes, and Dispose deletes the
 * folder. NewViewer gives a workspace with a win_b64 folder but no index, so the viewer starts
 * with an invalid index path. The options tests drive BrowseCommand and SaveCommand, then read the
 * RequestClose result that the constructor stores in _closed.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using QuavaNex.VisualStudio.Common.Application.Services;
using QuavaNex.VisualStudio.Common.Application.ViewModels;
using QuavaNex.VisualStudio.Common.Foundation;
using QuavaNex.VisualStudio.Common.Infrastructure.CommandLine;
using QuavaNex.VisualStudio.IDE.Application.Local.Services;
using QuavaNex.VisualStudio.IDE.Application.Shell.ViewModels;
using QuavaNex.VisualStudio.IDE.Business.Local.Model;
using Xunit;

namespace QuavaNex.VisualStudio.IDE.Tests
{
	/// <summary>
	/// The help viewer and its options dialog. Search and DisplayInBrowser use WPF and are not
	/// called here.
	/// </summary>
	public class HelpViewerTests : IDisposable
	{
		private readonly TempFolder _temp = new TempFolder();
		private readonly MessageService _messages = new MessageService();
		private readonly FileDialogService _dialog = new FileDialogService();
		private readonly RecordingClient _client = new RecordingClient();
		private readonly HelpViewerOptionViewModel _options;
		/// <summary>
		/// Stays null until the options raise RequestClose, so null means the dialog did not close.
		/// </summary>
		private DialogResultEventArgs _closed;

		/// <summary>
		/// Keeps the last CommandLineInfo passed to RunAsync and the task returned by the base
		/// class, so a test can check what was launched and wait for it to end.
		/// </summary>
		private class RecordingClient : CommandLineClient
		{
			public CommandLineInfo Info;
			public Task Run;

			public override Task RunAsync(CommandLineInfo info)
			{
				Info = info;
				return Run = base.RunAsync(info);
			}
		}

		public HelpViewerTests()
		{
			_options = new HelpViewerOptionViewModel(_dialog, _messages);
			_options.RequestClose += (sender, e) => _closed = e;
		}

		/// <summary>
		/// A viewer on a workspace without an index, with options of its own: a positive close of
		/// them reloads the viewer, whose search uses WPF.
		/// </summary>
		private HelpViewerViewModel NewViewer()
		{
			var service = new WorkspaceService(new FileService(), new DataService());
			// Creates ws/win_b64, so the workspace has a folder for the build-time architecture
			// set two lines below.
			_temp.Folder("ws/win_b64");
			service.SetWorkspace(new Workspace(Path.Combine(_temp.Path, "ws")));
			service.SetBuildTimeArchitecture("win_b64");
			// The viewer gets its own options instance rather than _options, so viewer tests set
			// and read options through viewer.OptionViewModel.
			return new HelpViewerViewModel(service, new HelpViewerOptionViewModel(_dialog, _messages), _client, _messages, new BrowserService());
		}

		public void Dispose()
		{
			_temp.Dispose();
		}

		[Fact]
		public void WildcardMatchesTheWholeName()
		{
			// Matching is anchored at both ends: "Str*" fails on "CATString" because the match
			// must start at the first character, and "CAT?" fails on "CATStr" because "?" covers
			// exactly one character. Regex characters such as "." and "(" are matched literally,
			// so "CAT.Str" rejects "CATxStr" and "CAT(Str)+" matches only itself.
			Assert.True(Wildcard.IsMatch("CATString", "catstr*", RegexOptions.IgnoreCase));
			Assert.False(Wildcard.IsMatch("CATString", "Str*", RegexOptions.IgnoreCase));
			Assert.True(Wildcard.IsMatch("CATStr", "CAT?tr", RegexOptions.None));
			Assert.False(Wildcard.IsMatch("CATStr", "CAT?", RegexOptions.None));
			Assert.False(Wildcard.IsMatch("CATxStr", "CAT.Str", RegexOptions.None));
			Assert.True(Wildcard.IsMatch("CAT(Str)+", "CAT(Str)+", RegexOptions.None));
		}

		[Fact]
		public async Task ShowDirectoryStartsExplorerOnTheIndexFolder()
		{
			var viewer = NewViewer();
			viewer.ShowDirectoryCommand.Execute(null);

			// With no index file set, the command only flags the name as invalid and launches
			// nothing.
			Assert.True(viewer.IsIndexFileNameInvalid);
			Assert.Null(_client.Info);

			viewer.OptionViewModel.IndexFileName = _temp.Write("Doc/visidx.txt.htm", "");

			viewer.ShowDirectoryCommand.Execute(null);

			// Explorer is started with the folder of the index file as its argument, and WhenAny
			// checks that the run ends within 30 seconds.
			Assert.Equal("explorer.exe", _client.Info.FileName);
			Assert.Equal(Path.Combine(_temp.Path, "Doc"), _client.Info.Arguments);
			Assert.Same(_client.Run, await Task.WhenAny(_client.Run, Task.Delay(TimeSpan.FromSeconds(30))));
		}

		[Fact]
		public void ReloadWithoutAnIndexOpensTheOptionsOrReportsTheError()
		{
			var viewer = NewViewer();
			viewer.Reload();

			Assert.True(viewer.IsIndexFileNameInvalid);
			// A reload with no path gives exactly one message. A path to a file that does not
			// exist adds a second, different message.
			Assert.Equal(new[] { "Missing path" }, _messages.Messages);

			viewer.OptionViewModel.IndexFileName = Path.Combine(_temp.Path, "missing.htm");
			viewer.Reload();

			Assert.Equal("Cannot load data from file.", _messages.Messages[1]);
		}

		[Fact]
		public void BrowseTakesOnlyAValidDialogResult()
		{
			_dialog.Result = new FileDialogResult("/doc/visidx.txt.htm");
			_options.BrowseCommand.Execute(null);
			Assert.Equal("/doc/visidx.txt.htm", _options.BrowsePath);

			// A FileDialogResult built with no file name leaves BrowsePath at the last valid pick.
			_dialog.Result = new FileDialogResult();
			_options.BrowseCommand.Execute(null);
			Assert.Equal("/doc/visidx.txt.htm", _options.BrowsePath);
		}

		[Fact]
		public void SaveClosesWithTrueOnAnExistingPath()
		{
			// A blank path is neither saved nor reported: the dialog does not close and no message
			// is shown.
			_options.BrowsePath = " ";
			_options.SaveCommand.Execute(null);
			Assert.Null(_closed);
			Assert.Empty(_messages.Messages);

			var fileName = _temp.Write("visidx.txt.htm", "");
			_options.BrowsePath = fileName;
			_options.SaveCommand.Execute(null);

			Assert.Equal(fileName, _options.IndexFileName);
			Assert.True(_closed.DialogResult);
		}

		[Fact]
		public void SaveOnAMissingPathAsksWhetherToCancel()
		{
			var missing = Path.Combine(_temp.Path, "missing.htm");
			_options.IndexFileName = "kept.htm";
			_options.BrowsePath = missing;

			// If the user answers no, the dialog stays open and keeps the typed path. Exactly one
			// question is recorded.
			_messages.Answer = false;
			_options.SaveCommand.Execute(null);
			Assert.Null(_closed);
			Assert.Equal(missing, _options.BrowsePath);
			Assert.Single(_messages.Messages);

			// If the user answers yes, the dialog closes with false and BrowsePath is cleared. The
			// earlier IndexFileName is kept.
			_messages.Answer = true;
			_options.SaveCommand.Execute(null);
			Assert.False(_closed.DialogResult);
			Assert.Equal("", _options.BrowsePath);
			Assert.Equal("kept.htm", _options.IndexFileName);
		}
	}
}
