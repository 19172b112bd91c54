/*
 * Converts the Blue Prism VBO files found in a folder into object projects in the library. It also
 * saves converted pages and per-object .sherpa files, warns about repeated page names, and gathers
 * stage statistics. convertVboObjects works in three passes. It loads every XML file and creates a
 * process for each new object, then converts each process with
 * ProcessConvertResult.ConvertProcess, then writes each object's pages and a .sherpa project. That
 * project lists the object's pages, links to the library pages of the objects it uses, and its
 * DLL. saveConvertedPages does the same for the main process and the objects converted from the
 * project file, putting the .sherpa files in the library folder.
 */
using BluePrismCnv.Business.BluePrism;
using BluePrismCnv.Business.BluePrism.Models;
using BluePrismCnv.Business.Sherpa;
using Helpers;
using Newtonsoft.Json;
using SherpaCore.Models;
using System.IO;
using System.Text;
using System.Xml.Linq;

namespace BluePrismCnv.Business;

public partial class Convertor
{
    #region ObjectsLib

    /// <summary>
    /// All processes are created in the first loop before any is converted, so xProcesses holds
    /// every new VBO when GetAllUsedObjectsNames later resolves the objects one VBO uses from
    /// another.
    /// </summary>
    internal static void convertVboObjects(in Convertor convertor, in ConvertContext context, in ObjectsLib objectsLib)
    {
        // Первый проход (новые vbo с одним процессом)
        var vboResults = new List<ProcessConvertResult>();
        // The file path is kept with each pair so the raw text can be read again for the connector
        // check during conversion.
        var objects = new List<(BluePrism.Models.XObject xObject, XProcess xProcess, string filePath)>();
        foreach (var filePath in Directory.EnumerateFiles(context.ConvertSettings.VBOFolder, "*.xml", SearchOption.TopDirectoryOnly))
        {
            context.Cancellation.Check();
            var xDoc = XDocument.Load(filePath);
            var xRoot = xDoc.Elements().First();
            // The root must be a single process element, so a release export fails this check.
            Should.True(() => xRoot.Name.LocalName == "process");
            // The name attribute, made filename-safe, fixes the object's folder under VboFolder,
            // so two files with the same name map to one folder.
            var objectName = FileHelper.MakeValidFilename(XmlHelper.GetAttribute(xRoot, "name"));
            var folderPath = Path.Combine(objectsLib.VboFolder, objectName);
            // An object whose folder the library already contains is not created again, so each
            // VBO is converted at most once across runs.
            if (objectsLib.IsContainObjectByFolderPath(folderPath)) continue;
            var xObject = BluePrism.Models.XObject.CreateVboObject(objectsLib, objectName, false);
            // Only objects marked new get a process and are converted.
            if (xObject.LibInfo.IsNew)
            {
                context.Cancellation.Check();
                var xProcess = XProcess.Create(in xRoot, in xObject, context, false);
                // The process is attached through the friend interface that Convertor implements.
                BluePrism.Models.XObject.IFriendForConvertor.setProcess(in xObject, in xProcess);
                objects.Add((xObject, xProcess, filePath));
            }
        }

        // Filled in the same order as vboResults, so each object's lookups see all new VBOs,
        // including those converted after it.
        var xProcesses = new List<XProcess>();
        foreach (var (xObject, xProcess, filePath) in objects)
        {
            context.Cancellation.Check();
            xProcesses.Add(xProcess);

            #region конвертация процесса БП со всеми подпроцессами
            // The text is compacted so that checkProcessForXmlErrors can match an id directly
            // after stageid=" whatever the file's formatting.
            var bpProcessText = File.ReadAllText(filePath)
                .Replace(" ", "")
                .Replace("\r", "")
                .Replace("\n", "");
            // The result holds one SherpaPage per subsheet, keyed by subsheet id.
            vboResults.Add(ProcessConvertResult.ConvertProcess(in xProcess, in convertor, in context, in bpProcessText));

            #endregion
        }

        #region Добавление страниц

        foreach (var objResult in vboResults)
        {
            context.Cancellation.Check();
            // Создание root Sherpa - папки
            var sherpaProject = new SherpaProject();
            // A root folder with an empty name wraps the object's folder, so the tree starts one
            // level above the object.
            var sherpaFolder = new SherpaFolder("");
            // Which layout the folder gets depends on whether the object's library info marks it
            // as a VBO.
            var objSherpaFolder = objResult.CreateSherpaFolder();
            sherpaFolder.AddUniqueFolder(objSherpaFolder);
            sherpaProject.AddUniqueFolder(sherpaFolder);

            // Добавление новых страниц в "внутрь" объекта БП в Sherpa
            foreach (var (subsheetId, sherpaPage) in objResult.PagesDic)
            {
                context.Cancellation.Check();
                var xSubsheet = objResult.Process.SubsheetsDic[subsheetId];
                // Each page is written to the folder its subsheet resolves under the project
                // folder, named after the subsheet.
                saveSherpaPage(in sherpaPage, context.SherpaProjectFolder, in xSubsheet);
            }

            // Добавление объектов
            foreach (var objName in objResult.Process.GetAllUsedObjectsNames(in objectsLib, xProcesses))
            {
                var sherpaPagesFolder = new SherpaFolder(objName);
                // Used names are matched exactly and case-sensitively against the library's object
                // names.
                var objLibInfo = objectsLib.Objects.FirstOrDefault(o => o.Name == objName);
                // The recorded dependency is what Convert later follows through Dependencies to
                // add folders for objects that are used only indirectly.
                objResult.Process.Object.LibInfo.AddDependence(objLibInfo);
                foreach (var pageInfo in objLibInfo.Pages)
                {
                    context.Cancellation.Check();
                    // Links point at page files already in the library instead of copying them
                    // into the object's project.
                    sherpaPagesFolder.AddUniqueLink(new SherpaLink(pageInfo.FilePath));
                }
                objSherpaFolder.AddUniqueFolder(sherpaPagesFolder);
            }
            if (objResult.Process.HasDll)
            {
                // The DLL file is named after the process, for example process Excel gives
                // Excel.dll.
                objSherpaFolder.AddUniqueFile(new SherpaFile(objResult.Process.Name + ".dll"));
            }
            // Сохранение Sherpa - проекта в папку "vbo"
            string sherpaProjectPath = Path.Combine(objectsLib.VboFolder, objResult.Process.Name + ".sherpa");
            // The project is saved beside the object folders in VboFolder, for example
            // Excel.sherpa. Any existing file is overwritten.
            File.WriteAllText(sherpaProjectPath, JsonConvert.SerializeObject(sherpaProject, Formatting.Indented));
        }

        #endregion
    }

    #endregion

    /// <summary>
    /// Saves the main process pages first. Then, for each newly converted object, it writes
    /// LibraryFolder/objName.sherpa with a folder named after the object. That folder holds links
    /// to the object's pages, its DLL, and a subfolder of links for each object it uses.
    /// </summary>
    private static void saveConvertedPages(in ProcessConvertResult processResult, in IEnumerable<ProcessConvertResult> objectsResults, in XContents xContents, in ConvertContext context, in ObjectsLib objectsLib)
    {
        foreach (var keyValue in processResult.PagesDic)
        {
            context.Cancellation.Check();
            var xSubsheet = xContents.MainProcess.SubsheetsDic[keyValue.Key];
            var sherpaPage = keyValue.Value;
            saveSherpaPage(in sherpaPage, context.SherpaProjectFolder, in xSubsheet);
        }

        // These are all the objects converted in this run, so sub-objects among them resolve even
        // before they are in the library.
        var xObjProcesses = objectsResults.Select(x => x.Process).ToList();

        foreach (var objResult in objectsResults)
        {
            var objName = objResult.Process.Object.Name;

            var sherpaProject = new SherpaProject();
            var sherpaFolder = new SherpaFolder(objName);
            sherpaProject.AddUniqueFolder(sherpaFolder);

            // Link paths are built as LibraryFolder/objName/PageName.process, whichever folder
            // saveSherpaPage writes the file to.
            var objFolderPath = Path.Combine(objectsLib.LibraryFolder, objName);

            foreach (var keyValue in objResult.PagesDic)
            {
                context.Cancellation.Check();
                var xSubsheet = objResult.Process.SubsheetsDic[keyValue.Key];
                var sherpaPage = keyValue.Value;
                saveSherpaPage(in sherpaPage, context.SherpaProjectFolder, in xSubsheet);
                var pageFileName = Path.Combine(objFolderPath, xSubsheet.PageName + ".process");
                // The second argument is true only for pages of a process with an object whose
                // page name ends with Initialise, for example "Initialise" or "Main Initialise".
                sherpaFolder.AddUniqueLink(new SherpaLink(pageFileName, xSubsheet.Process.Object != null && xSubsheet.PageName.EndsWith("Initialise")));
            }
            
            if (objResult.Process.HasDll)
            {
                sherpaFolder.AddUniqueLink(new SherpaLink(Path.Combine(objFolderPath, objResult.Process.Name + ".dll")));
            }

            foreach (var subObjName in objResult.Process.GetAllUsedObjectsNames(in objectsLib, xObjProcesses))
            {
                var subObjSherpaFolder = new SherpaFolder(subObjName);
                var libInfo = objectsLib.Objects.FirstOrDefault(o => o.Name == subObjName);
                // Records the same kind of dependency as the VBO pass, so Convert can reach this
                // sub-object from the object.
                objResult.Process.Object.LibInfo.AddDependence(in libInfo);
                foreach (var pageInfo in libInfo.Pages)
                {
                    context.Cancellation.Check();
                    subObjSherpaFolder.AddUniqueLink(new SherpaLink(pageInfo.FilePath));
                }
                sherpaFolder.AddUniqueFolder(subObjSherpaFolder);
            }

            // Object Excel gives LibraryFolder/Excel.sherpa. The file is overwritten on each run.
            string sherpaProjectPath = Path.Combine(objectsLib.LibraryFolder, objName + ".sherpa");

            File.WriteAllText(sherpaProjectPath, JsonConvert.SerializeObject(sherpaProject, Formatting.Indented));
        }
    }
    #region SherpaProject folder & Sherpa pages

    /// <summary>
    /// Gathers every .process path in the tree, using relative paths for files and absolute paths
    /// for links. It groups them by file name without extension and logs one warning listing each
    /// repeated name. For example, pages/Login.process and Lib/Obj/Login.process form the group
    /// "Login (2):". The extension test and the grouping are both case-sensitive.
    /// </summary>
    internal static void checkPagesNamesDuplicates(in SherpaFolder mainSherpaFolder, in ConvertContext context)
    {
        // duplicates checking
        var pagesNames = new List<string>();
        mainSherpaFolder.VisitAllFilesAndLinks(
            f =>
            {
                if (Path.GetExtension(f.RelativePath) == ".process")
                {
                    pagesNames.Add(f.RelativePath);
                }
            },
            l =>
            {
                if (Path.GetExtension(l.AbsolutePath) == ".process")
                {
                    pagesNames.Add(l.AbsolutePath);
                }
            });
        // The query is deferred, so Count and the foreach each evaluate the grouping again.
        var duplicates = pagesNames
            .GroupBy(x => Path.GetFileNameWithoutExtension(x))
            .Where(g => g.Count() > 1);
        if (duplicates.Count() > 0)
        {
            var sb = new StringBuilder();
            foreach (var grp in duplicates)
            {
                sb.AppendLine($"{grp.Key} ({grp.Count()}):");
                foreach (var fileName in grp)
                {
                    sb.AppendLine($"  {fileName}");
                }
                sb.AppendLine();
            }
            // TrimEnd drops the blank line written after the last group.
            var str = sb.ToString().TrimEnd();
            context.AddMessageToLog(MsgLevelEm.Warning, "", "Diagramm names duplicates:" + Environment.NewLine + str, StageEm.Other);
        }
    }

    /// <summary>
    /// This overload takes no subsheet and always writes ProcessName.process into the pages
    /// subfolder of the project. The aggregated _Initialise_objects and _Clean_Up_objects pages are
    /// saved this way.
    /// </summary>
    internal static void saveSherpaPage(in SherpaPage sherpaPage, in string sherpaProjectFolder)
    {
        var folder = Path.Combine(sherpaProjectFolder, PagesFolder);
        FileHelper.EnsureFolderExists(folder);

        var pageContents = sherpaPage.ToXml();
        var filePath = Path.Combine(folder, sherpaPage.ProcessName + ".process");
        File.WriteAllText(filePath, pageContents);
    }

    #endregion

    #region statistics collection

    /// <summary>
    /// Iterates the pages through StagesDic keys, so every key must also be in SubsheetsDic. Each
    /// stage whose type is not ignored is reported under the page's full name.
    /// </summary>
    internal static void collectStatistics(in XProcess xProcess, in IStatistics statistics, HashSet<StageTypesEm> ignoredStages, in ICancellationCheck cancellation)
    {
        foreach (var keyValue in xProcess.StagesDic)
        {
            cancellation.Check();
            var xSubsheet = xProcess.SubsheetsDic[keyValue.Key];
            foreach (var xStage in keyValue.Value.Where(x => !ignoredStages.Contains(x.Type)))
            {
                statistics.Add(xSubsheet.FullPageName, xStage);
            }
        }
    }

    #endregion
}
