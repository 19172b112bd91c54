/*
 * Turns a Blue Prism project into a Sherpa project: it lists the file's processes, converts one
 * process with its new objects, and can count stages without converting. Convert prepares the
 * project folder, loads the object library and page-duplicates map, and builds a ConvertContext.
 * It then converts a VBO folder if one is configured and parses the file into XContents. Each new
 * object and then the main process go through ProcessConvertResult.ConvertProcess. That method
 * registers variables, converts stages by rule, optionally simplifies try-catches, and builds,
 * links and arranges one page per subsheet. Saving writes the pages and object projects, then the
 * main .sherpa tree with used-object folders, the Initialise and Clean Up aggregator pages and a
 * duplicate-name check.
 */
using Helpers;
using Newtonsoft.Json;
using BluePrismCnv.Business.Sherpa;
using BluePrismCnv.Business.BluePrism;
using BluePrismCnv.Business.BluePrism.Models;
using SherpaCore;
using SherpaCore.Models;
using System.IO;
using System.Text;
using System.Xml.Linq;
using System.Diagnostics;
using BluePrismCnv.Business.ConvertRules;

namespace BluePrismCnv.Business;

public partial class Convertor : IConvertor, BluePrism.Models.XObject.IFriendForConvertor
{
    #region Properties, Indexers

    /// <summary>
    /// This subfolder holds the main process's non-main pages and the aggregator pages.
    /// </summary>
    public const string PagesFolder = "pages";

    private readonly BlocksPalette _blocksPalette;
    private readonly ILinker _linker;
    private readonly IPositionsArranger _arranger;

    /// <summary>
    /// The folder comes from the subsheet resolved against the project folder and is created if
    /// missing. The file is named after PageName, so "Login" gives Login.process. An existing file
    /// is overwritten.
    /// </summary>
    private static void saveSherpaPage(in SherpaPage sherpaPage, in string sherpaProjectFolder, in XSubsheet xSubsheet)
    {
        var folder = xSubsheet.GetAbsoluteFolder(in sherpaProjectFolder);
        FileHelper.EnsureFolderExists(folder);

        var pageContents = sherpaPage.ToXml();
        var filePath = Path.Combine(folder, xSubsheet.PageName + ".process");
        File.WriteAllText(filePath, pageContents);
    }

    /// <summary>
    /// Holds the rule results and pages of one converted process, keyed by subsheet id. Instances
    /// are built only through ConvertProcess.
    /// </summary>
    private class ProcessConvertResult
    {
        #region Convertion

        /// <summary>
        /// Every Data and Collection stage of every page is registered in the context before any
        /// stage is converted. Then each page's stages are converted, and afterwards pages are
        /// built, linked and arranged. The result keeps the same lists the pages were built from.
        /// </summary>
        public static ProcessConvertResult ConvertProcess(in XProcess xProcess, in Convertor convertor, in ConvertContext context, in string bluePrismProjectText)
        {
            
            // The connector check against the raw text is skipped when a debugger is attached.
            if (!Debugger.IsAttached)
                checkProcessForXmlErrors(xProcess, in context, in bluePrismProjectText);
            foreach (var subsheetId in xProcess.SubsheetsDic.Keys)
            {
                var stages = xProcess.StagesDic[subsheetId];
                foreach (var stage in stages.Where(x => x.Type is StageTypesEm.Data or StageTypesEm.Collection))
                {
                    // Добавляем все переменные
                    addBluePrismVarible(in stage, in context);
                }
            }

            #region Конвертация этапов

            // Keys come from SubsheetsDic, so each subsheet appears once.
            var resultsDic = new Dictionary<Guid, List<RuleConvertResult>>();
            foreach (var subsheetId in xProcess.SubsheetsDic.Keys)
            {
                context.Cancellation.Check();
                var convertResults = convertStages(in subsheetId, in xProcess, in context);
                resultsDic.Add(subsheetId, convertResults.ToList());
            }

            #endregion

            #region Создание страниц

            var sherpaPagesDic = new Dictionary<Guid, SherpaPage>();
            foreach (var keyValue in resultsDic)
            {
                context.Cancellation.Check();
                var convertResult = keyValue.Value;
                var subsheet = xProcess.SubsheetsDic[keyValue.Key];
                // The simplification edits the list stored in resultsDic. The page, the linker,
                // the arranger and ResultsDic therefore all see the merged results.
                if(context.ConvertPolicy.IsSimplifyTryCatchValue)
                {
                    var pageName = subsheet.Name;
                    Convertor.replaceSimpleTryCatches(in convertResult, in context, in pageName);
                }
                // The main subsheet's page is always called Main, matching the Main.process file
                // CreateSherpaFolder adds for a process without an object.
                var name = subsheet.IsMain ? "Main" : subsheet.Name;
                var sherpaPage = SherpaPage.CreateFrom(keyValue.Key, convertResult, in context, name, subsheet.IsMain);
                convertor._linker.Link(sherpaPage, keyValue.Key, convertResult, xProcess.Name, in context);
                // Positions are arranged after linking, on the same page and result list.
                convertor._arranger.Arrange(sherpaPage, in context, xProcess.Name, convertResult);
                sherpaPagesDic.Add(keyValue.Key, sherpaPage);
            }
            #endregion

            context.Cancellation.Check();
            return new ProcessConvertResult(
                resultsDic.ToDictionary(kv => kv.Key, kv => kv.Value.AsEnumerable()),
                sherpaPagesDic,
                xProcess);
        }

        private ProcessConvertResult(
            IReadOnlyDictionary<Guid, IEnumerable<RuleConvertResult>> resultsDic,
            IReadOnlyDictionary<Guid, SherpaPage> pagesDic,
            XProcess xProcess)
        {
            ResultsDic = resultsDic;
            PagesDic = pagesDic;
            Process = xProcess;
        }

        public IReadOnlyDictionary<Guid, IEnumerable<RuleConvertResult>> ResultsDic { get; }

        public IReadOnlyDictionary<Guid, SherpaPage> PagesDic { get; }

        public XProcess Process { get; }

        #region Creation SherpaProject folder

        /// <summary>
        /// Builds one of three layouts. A process without an object gets a folder with an empty
        /// name containing Main.process and a pages folder of its non-main subsheets. A non-VBO
        /// object gets a folder named after it, holding ProcessName.process and a same-named folder
        /// of non-main pages. A VBO gets the Initialise or Clean Up file and all its subsheets
        /// directly inside.
        /// </summary>
        public SherpaFolder CreateSherpaFolder()
        {
            var objectName = Process.Object == null ? string.Empty : Process.Object.Name;
            var sherpaFolder = new SherpaFolder(objectName);
            var process = Process;

            if (Process.Object == null || !Process.Object.LibInfo.IsVbo)
            {
                // Добавление файла содержащего набор страниц БП
                var firstFileName = Process.Object == null ? "Main" : Process.Name;
                sherpaFolder.AddUniqueFile(new SherpaFile(firstFileName + ".process", true, true));

                // Добавление папки содержащией страницы
                var pagesFolderName = Process.Object == null ? PagesFolder : Process.Object.Name;
                var pagesSherpaFolder = new SherpaFolder(pagesFolderName);
                createPagesSherpaFolder(in process, in pagesSherpaFolder);
                var resFolder = createPagesSherpaFolder(in process, in pagesSherpaFolder);
                sherpaFolder.AddUniqueFolder(resFolder);
            }
            else
            {
                // Добавление файла содержащего подпроцессы Initialise, Clean Up
                var specSubsheet = Process.SubsheetsDic.Values.FirstOrDefault(x => x.Name is "Initialise" or "Clean Up");
                // Only the first subsheet named Initialise or Clean Up gets the special file.
                if (specSubsheet != null)
                {
                    var specSubsheetName = specSubsheet.Name;
                    sherpaFolder.AddUniqueFile(new SherpaFile(XSubsheet.GetSpecialSubsheetName(in specSubsheetName, in process) + ".process", true, true));
                }

                createPagesSherpaFolder(in process, in sherpaFolder, isVbo: true);
            }
            return sherpaFolder;
        }

        /// <summary>
        /// When isVbo is false the main subsheet is left out. Each file is the subsheet name plus
        /// .process, added to the given folder, which is returned.
        /// </summary>
        internal static SherpaFolder createPagesSherpaFolder(
            in XProcess xProcess,
            in SherpaFolder pagesSherpaFolder,
            bool isVbo = false)
        {
            foreach (var xSubsheet in xProcess.SubsheetsDic.Values.Where(x => isVbo || !x.IsMain))
            {
                var pageFileName = xSubsheet.Name + ".process";
                pagesSherpaFolder.AddUniqueFile(new SherpaFile(pageFileName));
            }
            return pagesSherpaFolder;
        }

        #endregion

        /// <summary>
        /// Asserts the stage is Data or Collection and registers it as public when it is not
        /// private. A Data stage exposed as Environment takes its initial value from the
        /// environment variable whose Id equals its name, when the process has Contents. If no
        /// variable matches, it keeps its own value. Only collections pass fields and the
        /// single-row flag.
        /// </summary>
        internal static void addBluePrismVarible(in XStage xStage, in ConvertContext context)
        {
            var types = new[] { StageTypesEm.Data, StageTypesEm.Collection };
            Should.True(types.Contains(xStage.Type));

            if (xStage.Type == StageTypesEm.Collection)
            {
                var xCollection = (XCollection)xStage;
                context.AddBluePrismVarible(
                    xStage.Name,
                    !xCollection.IsPrivate,
                    TypeInfoBp.GetTypeInfo(xCollection.DataType),
                    xCollection.InitialValue,
                    xCollection.ParamDirection,
                    xStage.Subsheet,
                    xCollection.Fields,
                    xCollection.IsSingleRow);
            }
            else
            {
                var xData = (XData)xStage;
                string initialValue = xData.InitialValue;
                if (xStage.Subsheet.Process.Contents != null 
                    && xData.Exposure == StageExposureTypeEm.Environment)
                {
                    var enVar = xStage.Subsheet.Process.Contents.EnvironmentVariables.FirstOrDefault(x => x.Id == xData.Name);
                    if(enVar != null)
                    {
                        initialValue = enVar.Value;
                    }
                }
                context.AddBluePrismVarible(
                    xStage.Name,
                    !xData.IsPrivate,
                    TypeInfoBp.GetTypeInfo(xData.DataType),
                    initialValue,
                    xData.ParamDirection,
                    xStage.Subsheet,
                    null,
                    false);
            }
        }

        /// <summary>
        /// Asserts that a page has at most one Recover stage outside a block. It then gives each
        /// non-ignored stage to its rule. Empty and Skip results are dropped, and Multiple results
        /// are flattened in order. For example, A giving Multiple of two, then B giving Skip, then
        /// C yields three results.
        /// </summary>
        internal static IEnumerable<RuleConvertResult> convertStages(in Guid subsheetId, in XProcess xProcess, in ConvertContext context)
        {
            var stages = xProcess.StagesDic[subsheetId];

            var resultsList = new List<RuleConvertResult>();
            
            {
                var name = xProcess.SubsheetsDic[subsheetId].FullPageName;
                var recoverCount = stages.Where(x => x.Type == StageTypesEm.Recover && x.Block == null).Count();
                Should.False(recoverCount > 1, $"The '{name}' page contains more then one global Recover activites.");
            }

            // Конвертируем для каждого этапа
            foreach (var stage in stages.Where(x => !XProcess.ConvertIgnoredStageTypes.Contains(x.Type)))
            {
                var convertResult = RuleBase.FindRule(stage).Convert(in stage, context);
                if (convertResult is EmptyConvertResult or SkipConvertResult)
                {
                    continue;
                }
                if (convertResult is MultipleConvertResult xMultipleConvertResult)
                {
                    resultsList.AddRange(xMultipleConvertResult.Results);
                }
                else
                {
                    resultsList.Add(convertResult);
                }
            }
            return resultsList;
        }

        #endregion

        #region Finding Xml bugs
        /// <summary>
        /// Некоторые элементы в BluePrism-схеме могут содержать в себе ссылки на отсутствующие в схеме соединения (косяк инженера БП).
        /// Такие элементы необходимо обработать вывести соответствующие предупреждения.
        /// </summary>
        internal static void checkProcessForXmlErrors(in XProcess xProcess, in ConvertContext context, in string bluePrismProjectText)
        {
            var ignoredStageTypes = XProcess.ConvertIgnoredStageTypes.Union(
                new[] {
                    StageTypesEm.Start,
                    StageTypesEm.Note,
                    StageTypesEm.Recover,
                    StageTypesEm.End,
                    StageTypesEm.Anchor,
                    StageTypesEm.WaitEnd,                    
                    StageTypesEm.SherpaAbortContainer,
                    StageTypesEm.SherpaTryCatchContainer,
                    StageTypesEm.TryCatchEntrance,
                }).ToList();
            foreach (var keyValue in xProcess.StagesDic)
            {
                var stages = keyValue.Value.ToList();
                foreach (var stage in stages.Where(x => x.IsNativeId && !ignoredStageTypes.Contains(x.Type)))
                {
                    context.Cancellation.Check();
                    int index = bluePrismProjectText.IndexOf(stage.Stageid.ToString(), StringComparison.InvariantCultureIgnoreCase);
                    // Asserts the id occurs somewhere after the first character of the text.
                    Should.True(() => index > 0);
                    while(index > 0 && bluePrismProjectText.StartsWith("stageid=\"", index - "stageid=\"".Length))
                    {
                        index = bluePrismProjectText.IndexOf(stage.Stageid.ToString(), index + 36, StringComparison.InvariantCultureIgnoreCase);
                    }
                    if (index < 0)
                    {
                        context.AddMessageToLogWithHead(MsgLevelEm.Info, in stage, "The stage hasn't input connector.", StageEm.Source);
                    }
                    
                }
            }
        }

        #endregion
    }

    #endregion

    #region initialize

    /// <summary>
    /// The palette is handed to every ConvertContext this convertor creates. The linker and
    /// arranger are used for every page.
    /// </summary>
    public Convertor(BlocksPalette blocksPalette, ILinker linker, IPositionsArranger arranger)
    {
        _blocksPalette = blocksPalette;
        _linker = linker;
        _arranger = arranger;
    }

    #endregion

    #region Приватные методы

    /// <summary>
    /// Получить список имен Бизнес-объектов проекта BluePrism
    /// </summary>
    private static IEnumerable<string> getBluePrismProcessesNames(in XDocument xDoc)
    {
        var root = xDoc.Elements().First();
        var tag = root.Name.LocalName;
        Should.True(tag is "process" or "release");

        if (root.Name.LocalName == "release")
        {
            var contents = XmlHelper.GetChild(root, "contents");
            return XmlHelper.GetChildren(contents, "process").Select(p =>
            {
                var attr = XmlHelper.GetAttribute(p, "name");
                return FileHelper.MakeValidFilename(in attr);
            }).ToList();
        }

        return new List<string>
        {
            FileHelper.MakeValidFilename(XmlHelper.GetAttribute(root, "name"))
        };
    }

    #endregion





    #region Открытые методы

    /// <summary>
    /// Получить список страниц БП
    /// </summary>
    public IEnumerable<string> GetBluePrismProcessesNames(in string bluePrismProjectFile)
    {
        // Вычитывание документа
        var xDoc = BluePrismXmlParser.PreLoadXDocument(in bluePrismProjectFile);

        return getBluePrismProcessesNames(in xDoc);
    }

    /// <summary>
    /// Конвертировать процесс БП в Sherpa-проект: папка проекта &lt;sherpaProjectsFolder&gt;/&lt;процесс&gt;,
    /// новые объекты - в библиотеку объектов
    /// </summary>
    public ConvertResult Convert(
        in string bluePrismProjectFile,
        in string bluePrismProcessName,
        in string sherpaProjectsFolder,
        in ConvertSettings settings,
        in Action<MsgLevelEm, string, string, StageEm> addMessageToLog,
        in ICancellationCheck cancellation,
        in IProgessCallback progessCallback,
        in IConvertStatistics statistics)
    {
        #region Инициализация

        // The project folder is cleaned before anything is compiled or saved into it.
        var projectFolder = Path.Combine(sherpaProjectsFolder, bluePrismProcessName);
        if (settings.IsCleanProjectResultFolder)
            FileHelper.CleanFolder(in projectFolder);
        FileHelper.EnsureFolderExists(in projectFolder);

        // The library and its page-duplicates map must be loaded before the objects are created.
        var libraryFolder = settings.ObjectsLibraryFolder;
        FileHelper.EnsureFolderExists(in libraryFolder);
        // The library is loaded synchronously by blocking on LoadAsync.
        var objectsLib = ObjectsLib.LoadAsync(libraryFolder, settings.IsCleanObjFilesFunc).GetAwaiter().GetResult();
        var pageDuplicatesMapDic = DuplicatesMappingCreator.Load(Path.Combine(libraryFolder, DuplicatesMappingCreator.DuplicatesMapFileName));
        cancellation.Check();

        // The context loads the convert policies and the compilers that XContents.Create needs.
        var context = new ConvertContext(in _blocksPalette, in settings, in addMessageToLog, in cancellation, in progessCallback, in statistics,
            in projectFolder, in objectsLib, in pageDuplicatesMapDic);

        #endregion

        #region Конвертация

        // Progress callbacks are optional, so each is raised only when set.
        progessCallback.Convert.Start?.Invoke();

        // New VBOs are registered in the library before any action of the process looks them up.
        if (!string.IsNullOrWhiteSpace(settings.VBOFolder) && Directory.Exists(settings.VBOFolder))
            convertVboObjects(this, in context, in objectsLib);

        var xDoc = BluePrismXmlParser.LoadXDocument(in bluePrismProjectFile, in addMessageToLog);
        // Without spaces and line breaks, as checkProcessForXmlErrors searches the text.
        var bluePrismProjectText = File.ReadAllText(bluePrismProjectFile)
            .Replace(" ", "")
            .Replace("\r", "")
            .Replace("\n", "");
        // The objects it creates carry library info, and only those marked new are converted
        // below.
        var xContents = XContents.Create(xDoc, bluePrismProcessName, objectsLib, context, false);
        objectsLib.PresetIsUsedForXProcess(xContents.MainProcess);
        cancellation.Check();

        // Objects already in the library are used as they are; only new ones are converted.
        var objectsResults = xContents.Objects
            .Where(o => o.LibInfo.IsNew)
            .Select(o => ProcessConvertResult.ConvertProcess(o.Process, this, in context, in bluePrismProjectText))
            .ToList();
        // The main process is converted after all new objects.
        var processResult = ProcessConvertResult.ConvertProcess(xContents.MainProcess, this, in context, in bluePrismProjectText);

        // Linking and arrangement happen inside ConvertProcess, so this method raises only their
        // End callbacks, together with the end of conversion.
        progessCallback.Convert.End?.Invoke();
        progessCallback.Link.End?.Invoke();
        progessCallback.Arrangement.End?.Invoke();

        #endregion

        #region Сохранение

        progessCallback.Save.Start?.Invoke();
        // Pages and the object .sherpa files are written before the main project tree is built.
        saveConvertedPages(in processResult, objectsResults, in xContents, in context, in objectsLib);

        // The project tree: the main pages, then a folder per used object with links to its pages
        // in the library; the Initialise and Clean Up pages search those links.
        var sherpaProject = new SherpaProject();
        var mainSherpaFolder = processResult.CreateSherpaFolder();
        // usedObjects grows while it is indexed, so indirect dependencies are appended and visited
        // too, and Except keeps entries unique. With A depending on B and B on C, the list goes
        // [A], then [A,B], then [A,B,C].
        var usedObjects = xContents.MainProcess.GetAllUsedObjectsNames(in objectsLib, xContents.Objects.Select(o => o.Process))
            .Select(objectsLib.SearchObjectByName).ToList();
        // The objects that a used object depends on, as its conversion or the library recorded them,
        // get a folder too.
        for (var i = 0; i < usedObjects.Count; i++)
            usedObjects.AddRange(usedObjects[i].Dependencies.Except(usedObjects));
        foreach (var usedObject in usedObjects)
        {
            cancellation.Check();
            mainSherpaFolder.AddUniqueFolder(usedObject.CreateSherpaFolder());
        }
        sherpaProject.AddUniqueFolder(mainSherpaFolder);
        // Initialise is added before Clean Up. The duplicate check runs after both, so it also
        // covers the files they add.
        addInitialiseOrCleanUpPage(true, in mainSherpaFolder, in xContents, in context);
        addInitialiseOrCleanUpPage(false, in mainSherpaFolder, in xContents, in context);
        checkPagesNamesDuplicates(in mainSherpaFolder, in context);
        cancellation.Check();

        var sherpaProjectPath = Path.Combine(projectFolder, xContents.MainProcess.Name + ".sherpa");
        // The main project is written as MainProcessName.sherpa in the project folder, overwriting
        // any earlier one.
        File.WriteAllText(sherpaProjectPath, JsonConvert.SerializeObject(sherpaProject, Formatting.Indented));
        progessCallback.Save.End?.Invoke();

        #endregion

        return new ConvertResult(sherpaProjectPath);
    }

    #endregion





    #region Конвертация пользовательских объектов

    /// <summary>
    /// Builds a Start, then one ProcessContainer per page in the given order, then ReturnOrStop,
    /// all on a new subsheet id. Items are inserted at the front from last to first, so each NextId
    /// is the current head. For names [A, B], the chain after R is B then R, then A then B, then
    /// Start then A. Empty input gives an empty list.
    /// </summary>
    private static IEnumerable<RuleConvertResult> createPagesProcesses(in ConvertContext context, in IEnumerable<string> pagesNames)
    {
        var results = new List<RuleConvertResult>();
        if (pagesNames.Count() == 0)
        {
            return results;
        }

        var subsheetId = MyGuid.NewGuid();

        // Завершающий блок
        var returnItem = DesignerItem.Create(context.BlocksPalette, "ReturnOrStop", null);
        results.Add(new RuleConvertResult { HeadItem = returnItem, SubsheetId = subsheetId });

        // Блоки вызова страниц
        for (int i = pagesNames.Count() - 1; i >= 0; i--)
        {
            var pageName = pagesNames.ElementAt(i);
            var processItem = DesignerItem.Create(context.BlocksPalette, "ProcessContainer", null);
            // DiagramName is the quoted file name without extension.
            processItem.Content.Properties["DiagramName"].Value = StringExtentions.WrapWithQuotes(Path.GetFileNameWithoutExtension(pageName));
            processItem.Content.DisplayName = pageName;
            results.Insert(0, new RuleConvertResult { HeadItem = processItem, SubsheetId = subsheetId, NextId = results.First().HeadItem.ID });
        }

        // Начальный блок
        var startItem = DesignerItem.Create(context.BlocksPalette, "Start", null);
        results.Insert(0, new RuleConvertResult { HeadItem = startItem, SubsheetId = subsheetId, NextId = results.First().HeadItem.ID });
        return results;
    }

    /// <summary>
    /// Collects the distinct names of links in the tree that pass the Initialise or Clean Up file
    /// test, and builds a page calling each one. The page is linked, arranged, listed in the pages
    /// folder and saved. Nothing is created when no link matches.
    /// </summary>
    private void addInitialiseOrCleanUpPage(bool isInitialise, in SherpaFolder mainSherpaFolder, in XContents xContents, in ConvertContext context)
    {
        Predicate<SherpaLink> predicate = x =>
            isInitialise
                ? XSubsheet.IsInitialiseFileName(x.AbsolutePath)
                : XSubsheet.IsCleanUpFileName(x.AbsolutePath);
        var pagesNames = mainSherpaFolder.FindAll(ref predicate).Select(x => Path.GetFileNameWithoutExtension(x.AbsolutePath)).Distinct();

        // Получение нужных процессов
        var processes = xContents.Objects.Select(o => o.Process).ToList();

        // Создание недостающих процессов
        var convertResults = createPagesProcesses(in context, in pagesNames);

        // Формирование страницы
        if (convertResults.Count() > 0)
        {
            var subsheetId = convertResults.First().SubsheetId;
            var proc = processes.FirstOrDefault(p => p.SubsheetsDic != null && p.SubsheetsDic.Keys.Contains(subsheetId));
            
            // These fixed names are the ones saveSherpaPage writes into the pages subfolder.
            var pageName = isInitialise ? "_Initialise_objects" : "_Clean_Up_objects";
            var page = SherpaPage.CreateFrom(in subsheetId, in convertResults, context, pageName, isMain: false);

            // Связывание страницы
            this._linker.Link(page, in subsheetId, convertResults, proc?.Name ?? "", context);

            // Расстановка
            this._arranger.Arrange(page, in context, proc?.Name ?? "", convertResults);

            // Добавление страницы со специальным именем
            var specFolder = mainSherpaFolder.Folders.FirstOrDefault(f => f.RelativePath == PagesFolder);
            // A tree without a pages folder gets one, so the file entry matches where the page is
            // saved.
            if (specFolder == null)
            {
                specFolder = new SherpaFolder(PagesFolder);
                mainSherpaFolder.AddUniqueFolder(specFolder);
            }
            specFolder.AddUniqueFile(new SherpaFile(pageName + ".process"));

            // Сохранение всей страницы
            saveSherpaPage(in page, context.SherpaProjectFolder);
        }
    }

    /// <summary>
    /// Parses the file and builds a minimal context, with settings all false or null and no library
    /// or project folder. It builds XContents against an empty library. Then it reports the stages
    /// of the main process and of every object process. SubSheet stages are excluded along with the
    /// usual ignored types.
    /// </summary>
    public void CollectStatistics(
        in string bluePrismProjectFile,
        in string bluePrismProcessName,
        in Action<MsgLevelEm, string, string, StageEm> addMessageToLog,
        in ICancellationCheck cancellation,
        in IStatistics statistics)
    {
        #region Инициализация

        // Вычитывание документа
        var xDoc = BluePrismXmlParser.PreLoadXDocument(in bluePrismProjectFile);
        cancellation.Check();
        var ignoredStages = XProcess.ConvertIgnoredStageTypes.Union(new[] { StageTypesEm.SubSheet }).ToHashSet();
        var convertContext = new ConvertContext(
            in _blocksPalette,
            new ConvertSettings(false, false, false, false, null, null, null, []),
            addMessageToLog,
            cancellation,
            null,
            null,
            string.Empty,
            null,
            new Dictionary<string, string>(),
            true);
        var xContents = XContents.Create(xDoc, bluePrismProcessName, new ObjectsLib(), convertContext, true);

        #endregion

        #region Обработка

        // Основной блок
        var mainProcess = xContents.MainProcess;
        collectStatistics(in mainProcess, in statistics, ignoredStages, cancellation);

        // Обработка подпроцессов
        foreach (var obj in xContents.Objects)
        {
            var xProcess = obj.Process;
            collectStatistics(in xProcess, in statistics, ignoredStages, cancellation);
        }

        #endregion
    }

    #endregion

    #region IConvertor

    /// <summary>
    /// The explicit interface members only forward to the public methods with the same arguments.
    /// </summary>
    IEnumerable<string> IConvertor.GetBluePrismProcessesNames(in string bluePrismProjectFile) =>
        this.GetBluePrismProcessesNames(in bluePrismProjectFile);

    ConvertResult IConvertor.Convert(
        in string bluePrismProjectFile,
        in string bluePrismProcessName,
        in string sherpaProjectsFolder,
        in ConvertSettings settings,
        in Action<MsgLevelEm, string, string, StageEm> addMessageToLog, 
        in ICancellationCheck cancellation, 
        in IProgessCallback progessCallback, 
        in IConvertStatistics statistics) =>
        this.Convert(
            bluePrismProjectFile,
            bluePrismProcessName,
            sherpaProjectsFolder,
            settings,
            in addMessageToLog, 
            in cancellation, 
            in progessCallback, 
            in statistics);

    void IConvertor.CollectStatistics(
        in string bluePrismProjectFile,
        in string bluePrismProcessName,
        in Action<MsgLevelEm, string, string, StageEm> addMessageToLog, 
        in ICancellationCheck cancellation, 
        in IStatistics statistics) =>
        this.CollectStatistics(
            in bluePrismProjectFile,
            in bluePrismProcessName,
            in addMessageToLog,
            in cancellation,
            in statistics);

    #endregion
}
