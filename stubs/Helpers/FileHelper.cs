// Stand-in for the outside Helpers library (file system): written from its callers in src/.
namespace Helpers
{
    public static class FileHelper
    {
        // The characters no file system the converter targets accepts in a name.
        private static readonly char[] invalidFileNameChars =
            "<>:\"/\\|?*".ToCharArray().Concat(Enumerable.Range(0, 32).Select(i => (char)i)).ToArray();

        /// <summary>
        /// Replaces each character that a file name cannot hold with '_'.
        /// </summary>
        public static string MakeValidFilename(this string name)
            => name == null ? null : new string(name.Select(c => invalidFileNameChars.Contains(c) ? '_' : c).ToArray()).Trim();

        public static string MakeValidFilename(in string name) => MakeValidFilename(name);

        public static void EnsureFolderExists(in string folder) => Directory.CreateDirectory(folder);

        /// <summary>
        /// Deletes every file and sub-folder of the folder; the folder itself stays.
        /// </summary>
        public static void CleanFolder(in string folder)
        {
            var directory = new DirectoryInfo(folder);
            if (!directory.Exists)
                return;
            foreach (var file in directory.EnumerateFiles())
                file.Delete();
            foreach (var subFolder in directory.EnumerateDirectories())
                subFolder.Delete(recursive: true);
        }

        public static bool IsFullPath(string path) => !string.IsNullOrWhiteSpace(path) && Path.IsPathFullyQualified(path);
    }
}
