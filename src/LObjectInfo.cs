/*
 * Tracks library objects and their pages during conversion. LObjectInfo records an object's
 * folder, its pages and the objects it depends on. Creation, the used flag and the attached
 * process are reachable only through the nested friend interfaces. Page paths are stored fully
 * resolved, so lookups by file path compare normalized strings.
 */
using BluePrismCnv.Business.BluePrism.Models;
using SherpaCore;
using SherpaCore.Models;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BluePrismCnv.Business
{
    /// <summary>
    /// A page file, with its path made absolute and its name taken without extension.
    /// </summary>
    public class LPageInfo 
    {
        public LPageInfo(in string filePath) {
            FilePath = Path.GetFullPath(filePath);
            Name = Path.GetFileNameWithoutExtension(filePath);
        }

        public string FilePath { get; }

        public string Name { get; }

        public bool IsUsed { get; private set; } = false;
    }

    public class LObjectInfo
    {
        /// <summary>
        /// Implementers can mark an object used and attach its parsed process; both setters are
        /// private otherwise.
        /// </summary>
        public interface IFriendForXObject
        {
            protected static void used(in LObjectInfo objectInfo) => objectInfo.IsUsed = true;
            protected static void setProcess(in LObjectInfo objectInfo, XProcess xProcess) => objectInfo.Process = xProcess;
        }

        public XProcess Process { get; private set; } = null;

        public string FolderPath { get; }
        public string Name { get; }
        public bool IsNew { get; }
        public bool IsVbo { get; }
        public ObjectsLib Lib { get; }

        bool _IsUsed = false;
        public bool IsUsed {
            get => _IsUsed;
            private set {
                _IsUsed = value;
            }
        }

        private readonly HashSet<LPageInfo> _Pages = new();
        public IEnumerable<LPageInfo> Pages { get => _Pages; }
        public void AddPage(in LPageInfo page) => _Pages.Add(page);
        /// <summary>
        /// Page Main gives the path FolderPath\Main.process.
        /// </summary>
        public void AddPageByName(in string pageName) => _Pages.Add(new LPageInfo(Path.Combine(FolderPath, pageName + ".process")));
        /// <summary>
        /// The argument is resolved like stored paths, so relative and absolute forms of one file
        /// match.
        /// </summary>
        public bool IsContainPageByFilePath(in string pageFilePath) {
            var normalizedFilePath = Path.GetFullPath(pageFilePath);
            return Pages.Any(p => p.FilePath == normalizedFilePath);
        }

        private readonly HashSet<LObjectInfo> _Dependencies = new();
        public IEnumerable<LObjectInfo> Dependencies { get => _Dependencies; }
        public void AddDependence(in LObjectInfo objectInfo) => _Dependencies.Add(objectInfo);

        public interface IFriendForObjectsLib
        {
            protected static void used(in LObjectInfo objectInfo) => objectInfo.IsUsed = true;

            /// <summary>
            /// The only way to create an LObjectInfo, as its constructor is private.
            /// </summary>
            protected static LObjectInfo create(in ObjectsLib lib, in string folderPath, in bool isNew, in bool isVbo) 
                => new LObjectInfo(in lib, in folderPath, in isNew, in isVbo);
        }

        #region private members
        private LObjectInfo(in ObjectsLib lib, in string folderPath, in bool isNew, in bool isVbo) {
            FolderPath = Path.GetFullPath(folderPath);
            Name = Path.GetFileName(folderPath);
            IsNew = isNew;
            IsVbo = isVbo;
            Lib = lib;
        }
        #endregion

        #region public interface

        /// <summary>
        /// With LibraryFolder C:\Libs\Root (12 chars) and FolderPath C:\Libs\Root\A, the cut starts
        /// at 12 - 4 = 8 and gives Root\A; FolderPath must begin with LibraryFolder.
        /// </summary>
        public string GetRelativeFolder() {
            string rootFolderName = Path.GetFileName(Lib.LibraryFolder);
            return FolderPath.Substring(Lib.LibraryFolder.Length - rootFolderName.Length);
        }

        /// <summary>
        /// Builds a folder named after the object, with one link per page added through
        /// AddUniqueLink.
        /// </summary>
        public SherpaFolder CreateSherpaFolder(in string sherpaProjectFolder = null) {
            var sherpaFolder = new SherpaFolder(Name);
            foreach (var page in Pages) {
                sherpaFolder.AddUniqueLink(new SherpaLink(page.FilePath));
            }
            return sherpaFolder;
        }
        #endregion
    }
}
