using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Storage.Pst;

namespace OstFileExporter
{
    /// <summary>
    /// Start of the program and the settings the Convert Form shares with its worker thread.
    /// </summary>
    public static class Program
    {
        public enum outTypeEnum { all, contacts, calendars, attachments, email }
        public enum mboxTypeEnum { single, multiple }
        public enum outFileTypeEnum { pst, nsf, eml, emlx, msg, mbox, html, mhtml, pdf, office365, tgz, ics, csv, vcf, attachment, emails, contacts }

        /// <summary>
        /// Holds the name of an outTypeEnum value as a string, so it starts as "all".
        /// </summary>
        public static string outType = outTypeEnum.all.ToString();
        public static bool ignoreEmpty;
        public static string ExportType = string.Empty;
        public static string NSFType = string.Empty;
        public static bool isIncludeSent;
        public static bool isCreateSeparate;
        public static string mboxType = string.Empty;
        public static string outFileType = string.Empty;
        public static bool isValid;
        public static ArrayList arrFiles = new ArrayList();
        public static string cFileName = string.Empty;
        public static List<NodeClass> arrSelectedFolders = new List<NodeClass>();
        public static string currentFileName = string.Empty;
        public static string PSTRootFolder = string.Empty;
        public static bool isQuery;
        public static MailQuery MyQuery;
        public static bool IsSaveAttachments;
        public static string PSTFolderWithoutRootFolder = string.Empty;
        public static IEWSClient client;

        /// <summary>
        /// Each argument is a storage file; all of its folders are selected before the form opens.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Each argument is opened and its folders selected before Application.Run, so the form
            // opens with arrSelectedFolders already filled.
            foreach (string file in args)
            {
                AddFile(file);
            }
            Application.Run(new NewExport());
        }

        public static void AddFile(string file)
        {
            // The path is added before the file is opened, so if opening throws, the path stays in
            // arrFiles with no folders selected.
            arrFiles.Add(file);
            PersonalStorage storage = PersonalStorage.FromFile(file);
            SelectFolders(storage.RootFolder.GetSubFolders(), file, storage.RootFolder.DisplayName);
            // NodeClass keeps only strings, so no folder object is used after the storage is
            // disposed.
            storage.Dispose();
        }

        /// <summary>
        /// Depth first: a folder is added before its subfolders. The root folder itself is never
        /// added, only what lies below it.
        /// </summary>
        static void SelectFolders(FolderInfoCollection folders, string file, string rootName)
        {
            foreach (FolderInfo folder in folders)
            {
                // rootName is joined to the full path with no separator added here.
                arrSelectedFolders.Add(new NodeClass { ParentFile = file, EntryID = folder.EntryIdString, nodePath = folder.RetrieveFullPath(), NodeFullPath = rootName + folder.RetrieveFullPath() });
                SelectFolders(folder.GetSubFolders(), file, rootName);
            }
        }
    }

    /// <summary>
    /// A selected source folder.
    /// </summary>
    public class NodeClass
    {
        public string ParentFile;
        public string EntryID;
        public string nodePath;
        public string NodeFullPath;
    }

    public class FileDetails
    {
    }
}
