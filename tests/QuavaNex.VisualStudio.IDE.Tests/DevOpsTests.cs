/*
 * Tests the DevOps view models against files written into a temporary workspace folder. It covers
 * the build-machine settings read from the mkBrdDevEnv text files and saved to
 * ToolsData\DevOps.xml, and the upload result read from XML. It also covers the job logs parsed by
 * DevOpsMngrViewModel and the current command taken from the workspace's command log. xUnit builds
 * a new instance per test, so each test gets its own TempFolder, disposed afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using QuavaNex.VisualStudio.IDE.Application.Shell.ViewModels;
using QuavaNex.VisualStudio.IDE.Business.Shell.Model;
using Xunit;

namespace QuavaNex.VisualStudio.IDE.Tests
{
	public class DevOpsTests : IDisposable
	{
		private readonly TempFolder _temp = new TempFolder();
		private readonly Workspace _workspace;

		public DevOpsTests()
		{
			_workspace = new Workspace(_temp.Folder("ws"));
		}

		public void Dispose()
		{
			_temp.Dispose();
		}

		[Fact]
		public void ReadsAndSavesTheBuildMachineSettings()
		{
			// Keys come in mixed case, and only the first '=' splits a line, so "/pkg/a=b" keeps
			// its '='; the unknown key and the line with no '=' are expected to be ignored.
			_temp.Write("ws/ToolsData/mkBrdDevEnv/mkBrdDevEnvSessionSettings.txt",
				"worskpacepackaging=/pkg/a=b\nSERVICE=svc1\nUnknown=x\nno separator\n");
			_temp.Write("ws/ToolsData/mkBrdDevEnv/mkBrdDevEnvSettings.txt", "vmname=host1\nVMTYPE=docker\nVmUserName=bob\n");

			var settings = new DeclareDevOpsViewModel(_workspace);

			Assert.Equal("/pkg/a=b", settings.packagingPath);
			Assert.Equal("svc1", settings.CurrentService);
			Assert.Equal("host1", settings.UnixComputer);
			Assert.Equal("docker", settings.VMType);
			Assert.Equal("bob", settings.UnixUser);
			// Neither settings file names a target, so linux_a64 is expected as the default.
			Assert.Equal("linux_a64", settings.OsTargeted);

			// The service list, port and password are set by hand before Save, since the text
			// files written above don't give them.
			settings.ServiceList = new[] { "svc1", "svc2" };
			settings.UnixPort = "22";
			settings.UnixPassword = "pw-of-bob";
			settings.Save();

			// The password is kept, but never in plain text.
			Assert.DoesNotContain("pw-of-bob", File.ReadAllText(Path.Combine(_workspace.Path, "ToolsData", "DevOps.xml")));

			DeclareDevOpsViewModel saved;
			using (var reader = new StreamReader(Path.Combine(_workspace.Path, "ToolsData", "DevOps.xml")))
			{
				// DevOps.xml is read back with XmlSerializer to show that every saved field
				// round-trips; the password comes back in plain text only after deserializing.
				saved = (DeclareDevOpsViewModel)new XmlSerializer(typeof(DeclareDevOpsViewModel)).Deserialize(reader);
			}

			Assert.Equal(
				new[] { "docker", "host1", "22", "bob", "/pkg/a=b", "linux_a64", "svc1" },
				new[] { saved.VMType, saved.UnixComputer, saved.UnixPort, saved.UnixUser, saved.packagingPath, saved.OsTargeted, saved.CurrentService });
			Assert.Equal("pw-of-bob", saved.UnixPassword);
			// ServiceList is expected not to be saved, so it comes back null.
			Assert.Null(saved.ServiceList);
		}

		[Fact]
		public void ReadsTheUploadResult()
		{
			var fileName = _temp.Write("result.xml", "<serviceMediaList><service>Svc</service><medias>\n"
				+ "<media><name>M1</name><frameworks><framework>FwA</framework><framework>FwB</framework></frameworks></media>\n"
				+ "<media><name>M2</name><frameworks><framework>FwB</framework></frameworks></media>\n"
				+ "</medias></serviceMediaList>\n");

			var result = new DeployDevOpsViewModel(_workspace, fileName);

			Assert.Equal("Svc", result.Service);
			// M1 lists FwA and FwB, and M2 lists FwB again, so the framework list keeps duplicates
			// in file order: FwA, FwB, FwB.
			Assert.Equal(new[] { "FwA", "FwB", "FwB" }, result.ListImpactedFwsFromInitUpload());
			Assert.Equal(2, result.Medias().Count());
			Assert.Equal(new[] { "M1", "M2" }, result.SelectMediaContaining("FwB"));
			Assert.Equal(new[] { "M1" }, result.SelectMediaContaining("FwA"));

			// A missing result file is expected to leave Service and Medias null while the list
			// methods return empty sequences rather than throw.
			var missing = new DeployDevOpsViewModel(_workspace, Path.Combine(_temp.Path, "missing.xml"));
			Assert.Null(missing.Service);
			Assert.Null(missing.Medias());
			Assert.Empty(missing.ListImpactedFwsFromInitUpload());
			Assert.Empty(missing.SelectMediaContaining("FwB"));
		}

		[Fact]
		public void ShowsTheJobLogs()
		{
			// Log lines are '|'-separated records: NB_STEPS gives the step count, STEP an index
			// and name, ERROR a message and ENDED the exit code; ENDED|0 is expected to give Ok.
			_temp.Write("ws/ToolsData/mkBrdDevEnv/mkBrdSlvUpdateCode.log", "RELEASE|R1\nNB_STEPS|2\nSTEP|0|Fetch\nSTEP|1|Merge\nENDED|0\n");
			_temp.Write("ws/ToolsData/mkBrdDevEnv/mkBrdSlvValidate.log", "NB_STEPS|1\nSTEP|0|Build\nERROR|Compile failed\nENDED|1\n");
			_temp.Write("ws/ToolsData/mkBrdDevEnv/mkBrdGenUploadRtv.log", "NB_STEPS|2\nSTEP|0|Pack\n");
			var manager = new DevOpsMngrViewModel(_workspace);

			var sync = manager.SyncFileInfo;
			Assert.Equal("mkBrdSlvUpdateCode.log", sync.Name);
			Assert.Equal(ValidationItemStatus.Ok, sync.ReturnCode);
			Assert.True(sync.isFinished());
			Assert.Equal(new[] { "Fetch", "Merge" }, sync.DisplayedChain);
			// Each step shows its one-based place out of NB_STEPS, so STEP|1|Merge with NB_STEPS|2
			// gives " Merge [2/2]", and an "End" entry closes a finished log.
			Assert.Equal(
				new[] { Tuple.Create(ValidationItemStatus.Ok, " Fetch [1/2]"), Tuple.Create(ValidationItemStatus.Ok, " Merge [2/2]"), Tuple.Create(ValidationItemStatus.Ok, "End") },
				sync.getStepHistory());

			var release = manager.ReleaseFileInfo;
			// ENDED|1 is expected to map to Error, with the ERROR message in place of the step
			// names in DisplayedChain.
			Assert.Equal(ValidationItemStatus.Error, release.ReturnCode);
			Assert.Equal(new[] { "Compile failed" }, release.DisplayedChain);
			Assert.Equal(Tuple.Create(ValidationItemStatus.Error, "End"), release.getStepHistory().Last());

			var deploy = manager.DeployFileInfo;
			// A log with no ENDED line is expected to be unfinished and to report Warning.
			Assert.Equal(ValidationItemStatus.Warning, deploy.ReturnCode);
			Assert.False(deploy.isFinished());

			// A name with no known log file is expected to give null.
			Assert.Null(manager.GetLogFileInfo("mkBrdOther"));
		}

		[Fact]
		public void ShowsTheCurrentCommand()
		{
			var manager = new DevOpsMngrViewModel(_workspace);
			// With no command log on the workspace, MainAction is expected to read "MainAction KO"
			// and SubActions to be null.
			Assert.Equal("MainAction KO", manager.MainAction);
			Assert.Null(manager.SubActions);

			var steps = new[] { new DevOpsStepItem(), new DevOpsStepItem() };
			// A command log set after the view model is built is expected to show through, with
			// SubActions being the very same Steps instance.
			_workspace.devopsCommandLog = new DevOpsCommandLog { commandName = "Deploy", Steps = steps };

			Assert.Equal("Deploy", manager.MainAction);
			Assert.Same(steps, manager.SubActions);
		}
	}
}
