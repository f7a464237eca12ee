/*
 * Reads the XML result file of an upload run to tell which service it targets, which frameworks it
 * touched and which media hold a given framework. Each call loads and parses the file again, so
 * results follow the file's current contents. A missing path or file gives null or an empty list
 * instead of an error.
 */
using QuavaNex.VisualStudio.IDE.Business.Shell.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace QuavaNex.VisualStudio.IDE.Application.Shell.ViewModels
{
    public class DeployDevOpsViewModel
    {
        public string resultFilePath { get; set; }

        public Workspace workspace { get; set; }

        public string Service
        {
            get
            {
                if (string.IsNullOrEmpty(resultFilePath)) return null;
                if (!File.Exists(resultFilePath)) return null;

                string contentResultFile = File.ReadAllText(resultFilePath);
                XmlDocument doc = new XmlDocument();
                // With no resolver, external entities and DTDs referenced by the document are not
                // fetched.
                doc.XmlResolver = null;
                doc.LoadXml(contentResultFile);
                // Takes the text of the first service element under the serviceMediaList root.
                return doc.SelectSingleNode("serviceMediaList/service").InnerText;
            }
        }

        public IEnumerable<string> ListImpactedFwsFromInitUpload()
        {
            var lstOut = new List<string>();
            var Fws = ListFwsXmlNodesFromInitUpload();
            if (Fws == null) return lstOut;

            foreach (XmlNode frame in Fws)
                lstOut.Add(frame.InnerText);

            return lstOut;
        }

        public IEnumerable<XmlNode> ListFwsXmlNodesFromInitUpload()
        {
            if (string.IsNullOrEmpty(resultFilePath)) return null;
            if (!File.Exists(resultFilePath)) return null;

            string contentResultFile = File.ReadAllText(resultFilePath);
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(contentResultFile);

            // Covers every framework of every media, in document order; the same name appears once
            // for each media that lists it.
            return doc.SelectNodes("serviceMediaList/medias/media/frameworks/framework").Cast<XmlNode>().ToList();

        }

        public IEnumerable<XmlNode> Medias()
        {
            if (string.IsNullOrEmpty(resultFilePath)) return null;
            if (!File.Exists(resultFilePath)) return null;

            string contentResultFile = File.ReadAllText(resultFilePath);
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(contentResultFile);

            return doc.SelectNodes("serviceMediaList/medias/media").Cast<XmlNode>().ToList();

        }

        /// <summary>
        /// Walks up from each framework whose text equals frameworkName exactly, case included, to
        /// its media element and adds the text of that media's first child; a framework listed
        /// under two media yields two entries.
        /// </summary>
        public IEnumerable<string> SelectMediaContaining(string frameworkName)
        {
            var lstOut = new List<string>();
            var Fws = ListFwsXmlNodesFromInitUpload();
            if (Fws == null) return lstOut;

            foreach (var frame in Fws)
            {
                if (frame.InnerText == frameworkName)
                {
                    var parent = frame.ParentNode;
                    if (parent != null) {
                        var grandParent = parent.ParentNode;
                        if(grandParent!=null)
                            lstOut.Add(grandParent.FirstChild.InnerText);
                    }

                }
            }

            return lstOut;
        }

        public DeployDevOpsViewModel(Workspace ws, String resultPath)
        {
            this.workspace = ws;
            this.resultFilePath = resultPath;
        }

    }
}
