/*
 * Scans a folder tree of project files for subsheet names that occur in more than one process.
 * CreateMap reports the file count and the index of each file through the two callbacks. It loads
 * each file with PreLoadXDocument, collects (process, subsheet) pairs from every process element,
 * and groups them by subsheet name. Each duplicate becomes a line "key → [process - subsheet]",
 * and Load parses such lines back into a dictionary keyed by page key. Cancellation is checked per
 * file, per process and per subsheet.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Helpers;
using static Helpers.EnumTools;
using static Helpers.StringExtentions;
using static Helpers.XmlHelper;
using static Helpers.Should;

namespace BluePrismCnv.Business.BluePrism;

public class DuplicatesMappingCreator
{
    public const string DuplicatesMapFileName = "diagramDuplicatesMap.txt";

    private readonly Action<int> _updateFileCount;
    private readonly Action<int> _updateFileNum;

    public DuplicatesMappingCreator(
        in Action<int> updateFileCount,
        in Action<int> updateFileNum)
    {
        _updateFileCount = updateFileCount;
        _updateFileNum = updateFileNum;
    }

    /// <summary>
    /// Example: process "A" and subsheet "B" give "[A]⛒[B]"; CreateMap writes this as the left side
    /// of each map line.
    /// </summary>
    public static string GetPageKey(string processName, string subsheetName) => $"[{processName}]⛒[{subsheetName}]";

    /// <summary>
    /// Load the file or returns empty dictionary.
    /// </summary>
    /// <remarks>
    /// Related to <see cref="CreateMap(in string, in Action{string}, in ICancellationCheck)"/><br/>
    /// </remarks>
    public static IReadOnlyDictionary<string, string> Load(in string mapFilePath)
    {
        var pageKeyAndFullPathMap = new Dictionary<string, string>();
        if (!File.Exists(mapFilePath))
            return pageKeyAndFullPathMap;

        foreach (var line in File
            .ReadAllLines(mapFilePath)
            .Where(x => !string.IsNullOrWhiteSpace(x)))
        {
            // A line must contain exactly one arrow, or the assertion fails.
            var parts = line.Split('→');
            Should.True(() => parts.Count() == 2);

            // Dictionary.Add throws when the file contains the same key twice.
            pageKeyAndFullPathMap.Add(parts[0].Trim(), parts[1].Trim().UnwrapSqureBrakets().Item1);
        }

        return pageKeyAndFullPathMap;
    }

    /// <summary>
    /// Create the text of the duplicates map
    /// </summary>
    /// <remarks>
    /// Related to <see cref="Load(in string)"/><br/>
    /// </remarks>
    public string CreateMap(
        in string bluePrismAllProjectsFolder,
        in Action<string> addMessageToLog,
        in ICancellationCheck cancellation)
    {
        // EnumerateDirectories does not return the root itself, so the root is added with Union.
        // Any path containing "System Volume Information" is skipped.
        var directories = Directory
            .EnumerateDirectories(bluePrismAllProjectsFolder, "", SearchOption.AllDirectories)
            .Where(d => !d.Contains("System Volume Information")) //deny windows special folder
            .Union([bluePrismAllProjectsFolder])
            .Distinct();

        // Each directory is searched at its top level only, so each file comes from exactly one
        // directory; the set also drops repeated paths.
        var filesFullPaths = directories.SelectMany((string f) => EnumerateFilesByPatterns(f, ["*.xml", "*.bprelease"]))
            .ToHashSet();

        _updateFileCount.Invoke(filesFullPaths.Count()); // for CommonProgress

        var pagesInfos = new HashSet<PageInfo>();

        // The index passed to the progress callback starts at zero.
        foreach (var (fileFullPath, i) in filesFullPaths.Select((x, i) => (x, i)))
        {
            cancellation.Check();
            _updateFileNum.Invoke(i); // for CommonProgress
            AddProjectPages(in fileFullPath, in pagesInfos, in cancellation);
        }

        // Find duplicates: Keep only pages with the same subsheet name from different processes
        var duplicates = pagesInfos
            .GroupBy(x => x.SubsheetName)
            .Where(g => g.Count() > 1);

        var txt = new StringBuilder();
        // When no subsheet name is shared, the result is an empty string.
        if (duplicates.Count() > 0)
        {
            foreach (var subsheet in duplicates)
            {
                foreach (var page in subsheet)
                    txt.AppendLine($"{GetPageKey(page.ProcessName, page.SubsheetName)} → [{page.ProcessName} - {page.SubsheetName}]");
                txt.AppendLine();//add a blank line for better reading
            }
        }

        // Trimming removes the blank line that follows the last group.
        return txt.ToString().TrimEnd(); //remove extra blank line
    }

    internal static IEnumerable<string> EnumerateFilesByPatterns(string directory, in IEnumerable<string> searchPatterns) => searchPatterns.Select(x => Directory.EnumerateFiles(directory, x, SearchOption.TopDirectoryOnly)).SelectMany((x) => x);

    private static void AddProjectPages(in string bluePrismProjectFile, in HashSet<PageInfo> pagesInfos, in ICancellationCheck cancellation)
    {
        var document = BluePrismXmlParser.PreLoadXDocument(in bluePrismProjectFile);

        // The root must be "process" or "release"; a release may hold processes at any depth.
        var rootElement = document.Elements().First();
        True(rootElement.Name.LocalName is "process" or "release");

        var xProcesses = rootElement.Name.LocalName == "process"
            ? new[] { rootElement }
            : GetChildrenDeep(rootElement, x => x.Name.LocalName == "process");

        foreach (var xProcess in xProcesses)
        {
            cancellation.Check();
            AddProcessPages(in xProcess, in pagesInfos, in cancellation);
        }
    }

    private static void AddProcessPages(in XElement xProcess, in HashSet<PageInfo> pagesInfos, in ICancellationCheck cancellation)
    {
        var processName = xProcess.GetAttribute("name");
        // Processes without a name add no pages.
        if (string.IsNullOrWhiteSpace(processName))
            return;

        // Both process and subsheet names pass through MakeValidFilename, so grouping compares the
        // adjusted names.
        var processAlias = processName.MakeValidFilename();

        var xSubsheets = GetChildrenDeep(xProcess, (XElement x) => x.Name.LocalName == "subsheet");
        foreach (var xSubsheet in xSubsheets)
        {
            cancellation.Check();
            var xName = GetChild(xSubsheet, "name");
            var pageName = xName.InnerXml(correct: true).MakeValidFilename();
            // Pages named "Initialise" and "Clean Up" are never collected.
            if (pageName != "Initialise" && pageName != "Clean Up")
                pagesInfos.Add(new PageInfo(processAlias, pageName));
        }
    }

    /// <summary>
    /// Value equality lets the set drop repeated pairs. If process P has subsheet S twice, only one
    /// pair is kept, so a group larger than one means several processes share S.
    /// </summary>
    private record PageInfo(string ProcessName, string SubsheetName);
}
