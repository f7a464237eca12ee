/*
 * Reads a tool's log as lines of pipe-separated fields and derives display data from them: a
 * status, an icon path, formatted dates, and lists of error messages and step names. The first
 * field of a line marks its kind (NB_STEPS, STEP, ERROR, ENDED, RELEASE). Every derived member
 * rescans fileContent on each read, except DisplayedChain, which keeps its first result. A log
 * counts as finished once its last line starts with ENDED, whose second field is the return code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QuavaNex.VisualStudio.Common.Foundation;
using QuavaNex.VisualStudio.IDE.Business.Shell.Model;

namespace QuavaNex.VisualStudio.IDE.Application.Shell.Services
{
    public class LogFileInfo
    {
        public string Name { get; set; }

        public string Path { get; set; }

        public DateTime creationDate { get; set; }

        public DateTime lastAccessDate { get; set; }

        public IEnumerable<string> fileContent { get; set; }

        /// <summary>
        /// Takes the third pipe field of each line, or the whole line when it has fewer than three
        /// non-empty fields; "STEP|0|Compile" gives "Compile", and because empty fields are dropped
        /// "A||B|C" gives "C".
        /// </summary>
        public IEnumerable<string> filteredFileContent
        {
            get
            {
                var result = new List<string>();
                string[] items;
                foreach (var line in this.fileContent)
                {
                    items = line.Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                    result.Add(items.Count() > 2 ? items[2] : line);
                }
                return result;
            }
        }

        /// <summary>
        /// Year 1 is taken to mean the date was never set (the default DateTime) and shows as
        /// &lt;None&gt;; otherwise the current culture's general date and time pattern is used.
        /// </summary>
        public string sCreationDate
        {
            get
            {
                return this.creationDate.Year != 1 ? this.creationDate.ToString("G", System.Globalization.CultureInfo.CurrentCulture) : "<None>";
            }
        }

        public string sLastAccessDate
        {
            get
            {
                return this.lastAccessDate.Year != 1 ? this.lastAccessDate.ToString("G", System.Globalization.CultureInfo.CurrentCulture) : "<None>";
            }
        }

        public static LogFileInfo Empty()
        { 
            return new LogFileInfo(); 
        }

        public string IconName
        {
            get
            {
                // Starts with the warning icon so any status the switch does not list still gets
                // one; Interrupted shares the error icon.
                var result = "../../Resources/Images/warningPlat.png";
                switch (this.ReturnCode)
                {
  
                    case ValidationItemStatus.Warning:
                        result = "../../Resources/Images/warningPlat.png";
                        break;
                    case ValidationItemStatus.Ok:
                        result = "../../Resources/Images/okPlat.png";
                        break;
                    case ValidationItemStatus.Error:
                        result = "../../Resources/Images/errorPlat.png";
                        break;
                    case ValidationItemStatus.Interrupted:
                        result = "../../Resources/Images/errorPlat.png";
                        break;
                    case ValidationItemStatus.Unknown:
                        result = "../../Resources/Images/8_PLMEmpty.gif";
                        break;
                }
                return result;
            }
        }

        /// <summary>
        /// Rules are checked in order: no content is Unknown, any line starting with ERROR| is
        /// Error even if the run ended, and Ok needs a last line starting with ENDED whose second
        /// field is 0. Everything else, including an empty log, a run still in progress or ENDED|3,
        /// is Warning.
        /// </summary>
        public ValidationItemStatus ReturnCode
        {
            get
            {
                if (this.fileContent == null)
                    return ValidationItemStatus.Unknown;

                var areErrors = this.fileContent.Any(x => x.StartsWith("ERROR|"));
                if(areErrors)
                    return ValidationItemStatus.Error;

                if (this.fileContent.Count() > 0)
                {
                       var lastLine = this.fileContent.Last();
                        if (lastLine.StartsWith("ENDED"))
                        {
                            var endLineContent = lastLine.Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                            if (endLineContent.Count() > 1)
                            {
                                // A second field that is not an integer makes Convert.ToInt32
                                // throw a FormatException instead of falling through to Warning.
                                var returnCode = Convert.ToInt32(endLineContent[1]);
                                if (returnCode == 0) return ValidationItemStatus.Ok;
                            }
                        }
                }
                return ValidationItemStatus.Warning;
            }
        }

        /// <summary>
        /// Only checks that the last line starts with ENDED; the return code does not matter, so a
        /// failed run still counts as finished.
        /// </summary>
        public bool isFinished()
        {
            if (this.fileContent == null)
                return false;

            if (this.fileContent.Count() > 0)
            {
                    var lastLine = this.fileContent.Last();
                    if (lastLine.StartsWith("ENDED"))
                        return true;                  
            }

            return false;
        }

        public IEnumerable<string> ErrorChain
        {
            get
            {
                 return SearchChainsBeginningBy("ERROR|", 1);
            }
        }

        public IEnumerable<string> HistoryChain
        {
            get
            {
                return SearchChainsBeginningBy("STEP|", 2);
            }
        }

        /// <summary>
        /// Shows error messages when there are any, else step names; the choice is made on first
        /// read and kept, so later changes to fileContent are not reflected until the setter
        /// replaces it, and assigning null makes the next read recompute.
        /// </summary>
        public IEnumerable<string> DisplayedChain
        {
            get
            {
                if (this._displayedChain == null)
                {
                    var errors = ErrorChain;

                    this._displayedChain = errors != null && errors.Count() > 0 ? errors : this.HistoryChain;
                }
                return this._displayedChain;
            }
            set { this._displayedChain = value; }
        }
        private IEnumerable<String> _displayedChain ;

        /// <summary>
        /// Builds one entry per recognized line, in file order: each STEP is Ok and labelled with
        /// its one-based index over the last NB_STEPS seen, so NB_STEPS|3 then STEP|0|Compile gives
        /// " Compile [1/3]", while a STEP before any NB_STEPS shows /0. ERROR lines add their
        /// message as Error, ENDED adds "End", which is Ok only for code 0, and other kinds,
        /// RELEASE included, add nothing.
        /// </summary>
        public IEnumerable<Tuple<ValidationItemStatus, string>> getStepHistory()
        {
            var lstOut = new List<Tuple<ValidationItemStatus, string>>();
            if (this.fileContent == null)
                return lstOut;

            int nbSteps =0;
            string[] lineSplit;
            string txtInfo;
            int rc;
            foreach (var line in this.fileContent)
            {
                // Unlike the other parsers, empty fields are kept here, so field positions match
                // the raw line once surrounding whitespace is trimmed.
                lineSplit= line.Trim().Split(new Char[] { '|' });

                switch (lineSplit[0])
                {
                    case "NB_STEPS":
                        nbSteps = Convert.ToInt32(lineSplit[1]);
                        break;

                    case "RELEASE":
                        continue; 

                    case "STEP":
                         txtInfo = string.Format(" {0} [{1}/{2}]", lineSplit[2], Convert.ToInt32(lineSplit[1])+1, nbSteps);
                         lstOut.Add(Tuple.Create<ValidationItemStatus, string>(ValidationItemStatus.Ok,txtInfo));
                        break;

                    case "ERROR":
                         txtInfo = lineSplit[1];
                         lstOut.Add(Tuple.Create<ValidationItemStatus, string>(ValidationItemStatus.Error, txtInfo));

                        break;

                    case "ENDED":
                         rc = Convert.ToInt32(lineSplit[1]);
                        lstOut.Add( Tuple.Create<ValidationItemStatus, string>(rc == 0 ? ValidationItemStatus.Ok : ValidationItemStatus.Error ,"End"));
                        break;
                }

            }

            return lstOut;
        }


        /// <summary>
        /// Collects field pos of each line starting with idChain and skips lines too short to have
        /// it; empty fields are dropped before counting, so "ERROR||msg" still yields "msg" at
        /// position 1.
        /// </summary>
        private IEnumerable<string> SearchChainsBeginningBy(string idChain, int pos)
        {
            var lstOut = new List<string>();
            if (this.fileContent == null)
                return lstOut;

            IEnumerable<string> chains = this.fileContent.Where(x => x.StartsWith(idChain));
            string[] lineSplit;
            foreach (var chain in chains)
            {
                lineSplit = chain.Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                if (lineSplit.Count() > pos)
                {
                    lstOut.Add(lineSplit[pos]);
                }

            }

            return lstOut;
        }

    }
}
