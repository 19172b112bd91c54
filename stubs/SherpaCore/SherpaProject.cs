// Stand-in for the outside SherpaCore library: the .sherpa project file (JSON) and its tree of
// folders, files and links. A folder's path is relative to the folder that holds the .sherpa
// file; a link names a file elsewhere by its absolute path.
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SherpaCore.Models
{
    public class SherpaProject
    {
        [JsonProperty(nameof(Folders))]
        private List<SherpaFolder> _folders = new();

        [JsonIgnore]
        public IEnumerable<SherpaFolder> Folders => _folders;

        public void AddUniqueFolder(SherpaFolder folder) => SherpaFolder.addUnique(_folders, folder);
    }

    public class SherpaFolder
    {
        [JsonConstructor]
        public SherpaFolder(string relativePath) => RelativePath = relativePath;

        [JsonProperty]
        public string RelativePath { get; private set; }

        [JsonProperty(nameof(Folders))]
        private List<SherpaFolder> _folders = new();

        [JsonProperty(nameof(Files))]
        private List<SherpaFile> _files = new();

        [JsonProperty(nameof(Links))]
        private List<SherpaLink> _links = new();

        [JsonIgnore]
        public IEnumerable<SherpaFolder> Folders => _folders;

        [JsonIgnore]
        public IEnumerable<SherpaFile> Files => _files;

        [JsonIgnore]
        public IEnumerable<SherpaLink> Links => _links;

        /// <summary>
        /// A folder of the same path that is already there takes in the new folder's contents.
        /// </summary>
        public void AddUniqueFolder(SherpaFolder folder) => addUnique(_folders, folder);

        internal static void addUnique(List<SherpaFolder> folders, SherpaFolder folder)
        {
            var existing = folders.FirstOrDefault(f => f.RelativePath == folder.RelativePath);
            if (existing == null)
            {
                folders.Add(folder);
                return;
            }
            if (ReferenceEquals(existing, folder))
                return;
            folder._files.ForEach(existing.AddUniqueFile);
            folder._links.ForEach(existing.AddUniqueLink);
            folder._folders.ForEach(existing.AddUniqueFolder);
        }

        public void AddUniqueFile(SherpaFile file)
        {
            if (!_files.Any(f => f.RelativePath == file.RelativePath))
                _files.Add(file);
        }

        public void AddUniqueLink(SherpaLink link)
        {
            if (!_links.Any(l => l.AbsolutePath == link.AbsolutePath))
                _links.Add(link);
        }

        /// <summary>
        /// Visits the files and links of this folder and of all its sub-folders.
        /// </summary>
        public void VisitAllFilesAndLinks(Action<SherpaFile> onFile, Action<SherpaLink> onLink)
        {
            _files.ForEach(onFile);
            _links.ForEach(onLink);
            foreach (var folder in _folders)
                folder.VisitAllFilesAndLinks(onFile, onLink);
        }

        /// <summary>
        /// The links of this folder and of all its sub-folders that match.
        /// </summary>
        public IEnumerable<SherpaLink> FindAll(ref Predicate<SherpaLink> predicate)
        {
            var found = new List<SherpaLink>();
            var match = predicate;
            VisitAllFilesAndLinks(_ => { }, l => { if (match(l)) found.Add(l); });
            return found;
        }
    }

    public class SherpaFile
    {
        /// <param name="isStartup">the page the project or object starts with</param>
        /// <param name="isOpened">the page is opened with the project</param>
        [JsonConstructor]
        public SherpaFile(string relativePath, bool isStartup = false, bool isOpened = false)
        {
            RelativePath = relativePath;
            IsStartup = isStartup;
            IsOpened = isOpened;
        }

        public string RelativePath { get; }
        public bool IsStartup { get; }
        public bool IsOpened { get; }
    }

    public class SherpaLink
    {
        /// <param name="isStartup">the linked page runs first, as an Initialise page does</param>
        [JsonConstructor]
        public SherpaLink(string absolutePath, bool isStartup = false)
        {
            AbsolutePath = absolutePath;
            IsStartup = isStartup;
        }

        public string AbsolutePath { get; }
        public bool IsStartup { get; }
    }

    /// <summary>
    /// An argument of a ProcessContainer call.
    /// </summary>
    public class ProcessArgument
    {
        public ProcessArgument(string name, ProcessArgumentDirectionEm direction, string type, string value)
        {
            Name = name;
            Direction = direction;
            Type = type;
            Value = value;
        }

        public string Name { get; }

        [JsonConverter(typeof(StringEnumConverter))]
        public ProcessArgumentDirectionEm Direction { get; }

        public string Type { get; }
        public string Value { get; }
    }
}
