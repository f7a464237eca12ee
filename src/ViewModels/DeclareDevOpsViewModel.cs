/*
 * Holds the settings of a remote Unix build machine for a workspace and persists them as XML in
 * ToolsData/DevOps.xml. The Workspace constructor fills the fields at once from two key=value text
 * files under ToolsData/mkBrdDevEnv, and Save writes the current values with XmlSerializer. The
 * parameterless constructor exists for that serializer and leaves the workspace unset, so Read and
 * Save need the other one. The plain-text password is never serialized; only its encrypted form
 * is.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using QuavaNex.VisualStudio.Common.Foundation;
using QuavaNex.VisualStudio.IDE.Business.Shell.Model;
using System.Xml.Serialization;


namespace QuavaNex.VisualStudio.IDE.Application.Shell.ViewModels
{
    [Serializable]
    public class DeclareDevOpsViewModel : ObservableObject
    {
        /// <summary>
        /// Private, so XmlSerializer skips it; an instance built by deserialization has no
        /// workspace.
        /// </summary>
        private Workspace _workspace;
        public string VMType { get; set; }

        public string UnixComputer { get; set; }

        public string UnixPort { get; set; }

        public string UnixUser { get; set; }

        [XmlIgnore]
        public string UnixPassword { get; set; }

        /// <summary>
        /// The password as DevOps.xml holds it: encrypted for the current user, never in plain text.
        /// </summary>
        public string UnixPasswordProtected
        {
            get
            {
                if (UnixPassword == null) return null;
                // DPAPI with CurrentUser scope ties the encrypted bytes to the current Windows
                // user, so only that account can decrypt them.
                var bytes = ProtectedData.Protect(Encoding.UTF8.GetBytes(UnixPassword), null, DataProtectionScope.CurrentUser);
                return Convert.ToBase64String(bytes);
            }
            set
            {
                if (value == null) { UnixPassword = null; return; }
                // Unprotect throws a CryptographicException for data protected by another user,
                // and Convert.FromBase64String throws on text that is not Base64.
                var bytes = ProtectedData.Unprotect(Convert.FromBase64String(value), null, DataProtectionScope.CurrentUser);
                UnixPassword = Encoding.UTF8.GetString(bytes);
            }
        }

        public string packagingPath { get; set; }

        public string OsTargeted { get; set; }

        [XmlIgnore]
        public IReadOnlyList<string> ServiceList { get; set; }

        public string CurrentService { get; set; }

        public void Save()
        {
            var filePath = Path.Combine(_workspace.Path, "ToolsData", "DevOps.xml");
            if (File.Exists(filePath)) File.Delete(filePath);

            using (StreamWriter streamWriter = new StreamWriter(filePath))
            {
                // Serializes the public read-write properties; ServiceList and UnixPassword are
                // excluded by XmlIgnore, so the password reaches the file only through
                // UnixPasswordProtected.
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(DeclareDevOpsViewModel));
                xmlSerializer.Serialize(streamWriter, this);
            }
        }

        /// <summary>
        /// Also creates ToolsData/mkBrdDevEnv when missing. Each line is split at its first =, so a
        /// value may itself contain =, as in VMName=a=b giving a=b; keys match case-insensitively,
        /// lines without = are skipped, and a repeated key keeps its last value.
        /// </summary>
        public void Read()
        {
            var toolDataPath = Path.Combine(_workspace.Path, "ToolsData", "mkBrdDevEnv");
            if (!Directory.Exists(toolDataPath)) Directory.CreateDirectory(toolDataPath);

            var filePath = Path.Combine(toolDataPath, "mkBrdDevEnvSessionSettings.txt");
            if (File.Exists(filePath))
            {
                // FileShare.ReadWrite lets the read succeed while another process still has the
                // file open for writing.
                using (var sr = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var reader = new StreamReader(sr))
                {

                    while (!reader.EndOfStream)
                    {
                        var line = reader.ReadLine();
                        if (line == null) continue;
                        var sep = line.IndexOf("=", StringComparison.OrdinalIgnoreCase);
                        if (sep < 0) {
                            continue;
                        }
                        var key = line.Substring(0, sep);

                        if (string.Compare(key, "WorskpacePackaging", true) == 0) packagingPath = line.Substring(sep + 1);
                        else if (string.Compare(key, "Service", true) == 0) CurrentService = line.Substring(sep + 1);
                    }
                }
            }

            filePath = Path.Combine(toolDataPath, "mkBrdDevEnvSettings.txt");
            if (File.Exists(filePath))
            {
                using (var sr = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var reader = new StreamReader(sr))
                {

                    while (!reader.EndOfStream)
                    {
                        var line = reader.ReadLine();
                        if (line == null) continue;
                        var sep = line.IndexOf("=", StringComparison.OrdinalIgnoreCase);
                        if (sep < 0) {
                            continue;
                        }

                        var key = line.Substring(0, sep);

                        if (string.Compare(key, "VMName", true) == 0) UnixComputer = line.Substring(sep + 1);
                        else if (string.Compare(key, "VMType", true) == 0) VMType = line.Substring(sep + 1);
                        else if (string.Compare(key, "VMUserName", true) == 0) UnixUser = line.Substring(sep + 1);

                    }
                }
            }

            // Fills in linux_a64 only when no value is set; Read loads no OsTargeted key itself.
            if (string.IsNullOrEmpty(OsTargeted)) OsTargeted = "linux_a64"; //Default value

        }

        public DeclareDevOpsViewModel(Workspace ws)
        {
            _workspace = ws;
            this.Read();
        }

        // XMLSerializer needs a default constructor
        public DeclareDevOpsViewModel()
        {
        }

        
    }
}
