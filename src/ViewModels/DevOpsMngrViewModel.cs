/*
 * Exposes a workspace's DevOps command log and the logs of three tools as data for display.
 * GetLogFileInfo maps a tool name to ToolsData/mkBrdDevEnv/<name>.log and wraps it in a
 * LogFileInfo. Its lines are read lazily with File.ReadLines, so each scan of fileContent reads
 * the file again.
 */
using QuavaNex.VisualStudio.Common.Foundation;
using QuavaNex.VisualStudio.IDE.Business.Shell.Model;
using QuavaNex.VisualStudio.IDE.Application.Shell.Services;
using System.Collections.Generic;
using System.IO;


namespace QuavaNex.VisualStudio.IDE.Application.Shell.ViewModels
{
    public class DevOpsMngrViewModel
    {
        public Workspace _workspace
        {
            get;
            private set;
        }


        public string MainAction
        {
            get
            {
                // Returns the literal text MainAction KO when there is no workspace or no command
                // log to name.
                if (this._workspace == null || this._workspace.devopsCommandLog == null) return "MainAction KO";

                return this._workspace.devopsCommandLog.commandName;
            }
        }

        public IEnumerable<DevOpsStepItem> SubActions
        {
            get
            {
                if (this._workspace == null || this._workspace.devopsCommandLog == null)
                    return null;

                return this._workspace.devopsCommandLog.Steps;
            }
        }

        public LogFileInfo SyncFileInfo
        {
            get
            {
                return GetLogFileInfo("mkBrdSlvUpdateCode");
            }
        }

        public LogFileInfo ReleaseFileInfo
        {
            get
            {
                return GetLogFileInfo("mkBrdSlvValidate");
            }
        }

        public LogFileInfo DeployFileInfo
        {
            get
            {
                return GetLogFileInfo("mkBrdGenUploadRtv");
            }
        }

        public DevOpsMngrViewModel(Workspace workspace)
        {
            _workspace = workspace;
        }

        public LogFileInfo GetLogFileInfo(string filename)
        {
            var toolDataPath = Path.Combine(_workspace.Path, "ToolsData", "mkBrdDevEnv");
            // Creates the folder as a side effect, even when the call only checks for a log.
            if (!Directory.Exists(toolDataPath)) Directory.CreateDirectory(toolDataPath);

            var filePath = Path.Combine(toolDataPath, filename + ".log");
            // A missing log returns null rather than LogFileInfo.Empty. Times are taken in UTC,
            // and LogFileInfo formats them without converting to local time.
            if (File.Exists(filePath))
            {
                return new LogFileInfo()
                {
                    Name = filename + ".log",
                    Path = filePath,
                    creationDate = File.GetCreationTimeUtc(filePath),
                    lastAccessDate = File.GetLastAccessTimeUtc(filePath),
                    fileContent = File.ReadLines(filePath)
                };
            }
            else return null;

        }

    }
}
