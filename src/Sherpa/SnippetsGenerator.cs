/*
 * Builds snippet files from exported object folders, one per process. Each process file, except
 * those whose name ends in Initialise or Clean Up, is read and turned into a single
 * ProcessContainer designer item. That item carries the process name and its non-global, directed
 * arguments as JSON. Each item is saved as its own .process file in a library folder named after
 * the object, and that folder is emptied first if it already holds process files.
 */
using Helpers;
using Newtonsoft.Json;
using SherpaCore;
using SherpaCore.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Linq;
using static Helpers.StringExtentions;

namespace BluePrismCnv.Business.Sherpa
{
    public class SnippetsGenerator : ISnippetsGenerator
    {
        private readonly BlocksPalette _blocksPalette;
        public SnippetsGenerator(BlocksPalette blocksPalette)
        {
            _blocksPalette = blocksPalette;
        }

        public void GenerateSnippets(in string vboFolderForSnippets, in string sherpaLibraryFolder, in Action<string> addMessageToLog, in ICancellationCheck cancellation)
        {
            // A folder with exactly one .sherpa file is treated as a single object. Otherwise each
            // top-level subfolder is an object, and files directly in the given folder are
            // ignored.
            var objFolders = isSingleObjectFolder(in vboFolderForSnippets) ? new List<string>(new[] { vboFolderForSnippets }) : Directory.EnumerateDirectories(vboFolderForSnippets, "", SearchOption.TopDirectoryOnly).ToList();

            // When there are no subfolders, nothing is written and nothing is logged.
            if (objFolders.Count > 0)
            {
                foreach (var objFolder in objFolders)
                {
                    cancellation.Check();
                    // The match is case-insensitive on the name without extension, so "Login
                    // INITIALISE.process" is skipped.
                    var files = Directory.EnumerateFiles(objFolder, "*.process", SearchOption.TopDirectoryOnly)
                                         .Where(f => !Path.GetFileNameWithoutExtension(f).EndsWith("Initialise", StringComparison.InvariantCultureIgnoreCase)
                                                     && !Path.GetFileNameWithoutExtension(f).EndsWith("Clean Up", StringComparison.InvariantCultureIgnoreCase))
                                         .ToList();
                    // The output folder takes the last segment of the object folder's path, e.g.
                    // "Web App".
                    var sherpaObjFolder = Path.Combine(sherpaLibraryFolder, Path.GetFileName(objFolder));
                    string operation = "created";
                    
                    // The folder is cleaned only when it already holds .process files, and the log
                    // then says "re-created".
                    if (Directory.Exists(sherpaObjFolder) && Directory.GetFiles(sherpaObjFolder, "*.process").Count() > 0)
                    {
                        operation = "re-created";
                        FileHelper.CleanFolder(in sherpaObjFolder);
                    }
                    FileHelper.EnsureFolderExists(in sherpaObjFolder);
                    foreach (var file in files)
                    {
                        var sheetItem = createSnippetItem(in file, in _blocksPalette);
                        // The snippet keeps the source file's name, so it replaces any file of
                        // that name.
                        var sheetPath = Path.Combine(sherpaObjFolder, $"{Path.GetFileNameWithoutExtension(file)}.process");

                        saveSnippet(in sheetItem, in sheetPath);
                    }
                    addMessageToLog($"The snippets for the '{Path.GetFileName(objFolder)}' object was {operation}.");
                }
            }

        }
        void ISnippetsGenerator.GenerateSnippets(in string vboFolderForSnippets, in string sherpaLibraryFolder, in Action<string> addMessageToLog, in ICancellationCheck cancellation) => GenerateSnippets(in vboFolderForSnippets, in sherpaLibraryFolder, in addMessageToLog, in cancellation);

        /// <summary>
        /// False for zero .sherpa files and for two or more.
        /// </summary>
        internal static bool isSingleObjectFolder(in string objFolder) => Directory.GetFiles(objFolder, "*.sherpa").Count() == 1;

        /// <summary>
        /// Uses the same Root/DesignerItems layout as a page's XML but without Connections or
        /// Properties. WriteAllText overwrites an existing file.
        /// </summary>
        internal static void saveSnippet(in DesignerItem item, in string filePath)
        {
            var root = new TagBuilder("DesignerItems");
            root.InnerHtml += item.ToXml();
            var ret = new TagBuilder("Root") { InnerHtml = root.ToString(TagRenderMode.Normal) };
            var content = $"<?xml version=\"1.0\" encoding=\"utf-8\"?>{Environment.NewLine}{XmlHelper.XmlIdent(ret.ToString(TagRenderMode.Normal))}";

            File.WriteAllText(filePath, content);

        }

        internal static DesignerItem createSnippetItem(in string file, in BlocksPalette blocksPalette)
        {
            var xDoc = XDocument.Load(file);
            // The document root must be an element named Root.
            Should.True(() => xDoc.Root != null && xDoc.Root.Name.LocalName == "Root");
            var xRoot = xDoc.Root;
            var xPropertiesElement = xRoot.GetChild("Properties");
            var item = DesignerItem.Create(in blocksPalette, "ProcessContainer");
            var itemName = Path.GetFileNameWithoutExtension(file);
            var objectFolderName = Path.GetFileName(Path.GetDirectoryName(file));
            // DiagramName gets the quoted file name. DisplayName adds the object folder, e.g.
            // "Login (Web App)".
            item.Content.Properties["DiagramName"].Value = itemName.WrapWithQuotes();
            item.Content.DisplayName = $"{itemName} ({objectFolderName})";
            var processArguments = getProcessArguments(in xPropertiesElement);
            // ProcessArguments is left at the palette's default when there is nothing to set.
            if (processArguments != null)
            {
                item.Content.Properties["ProcessArguments"].Value = processArguments;
            }
            return item;
        }

        /// <summary>
        /// Returns null when there is no Properties element or no property qualifies. Otherwise it
        /// returns the arguments as compact JSON wrapped in quotes.
        /// </summary>
        internal static string getProcessArguments(in XElement xPropertiesElement)
        {
            if (xPropertiesElement != null)
            {
                var pargs = new List<ProcessArgument>();
                var xProperties = xPropertiesElement.GetChildren("DiagramProperty");
                foreach (var xProperty in xProperties)
                {
                    var direction = xProperty.GetAttribute("Direction");
                    // bool.Parse throws when IsGlobal is missing or is not true or false, and this
                    // aborts the whole snippet run.
                    var isGlobal = bool.Parse(xProperty.GetAttribute("IsGlobal"));
                    // Only local properties that carry a Direction become arguments. A missing
                    // Type is written as an empty string.
                    if (!isGlobal && direction != null)
                    {
                        pargs.Add(new ProcessArgument
                        (
                            xProperty.GetAttribute("Name"),
                            direction.ToEnum<ProcessArgumentDirectionEm>(),
                            xProperty.GetAttribute("Type") ?? "",
                            ""
                        ));
                    }
                }
                if (pargs.Count > 0)
                    return JsonConvert.SerializeObject(pargs, Formatting.None).WrapWithQuotes();
            }
            return null;
        }
    }
}
