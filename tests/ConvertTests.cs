/*
 * Runs a Blue Prism export through Convertor with the same arguments a caller would use, then
 * inspects the files it wrote. The XML queries cover the blocks, properties and connections of the
 * written .process pages. A shared check requires every page to be reachable from Start with no
 * overlapping blocks. ConvertTests converts the release once as a class fixture and checks the
 * project, the objects library, the compiled object class, the converted expressions, the reuse of
 * the library on a second run, and the handling of VBOs, unknown stages, bad exports and
 * cancellation.
 */
using System.Reflection;
using System.Xml.Linq;
using BluePrismCnv.Business.Sherpa;
using Newtonsoft.Json.Linq;
using SherpaCore.Models;

namespace BluePrismCnv.Business.Tests;

/// <summary>
/// Runs the conversion as the caller does and hands back what it wrote and reported.
/// </summary>
public class Conversion
{
    /// <summary>
    /// Each instance gets a new folder, so conversions never share project output. The library
    /// folder is shared only when a caller passes one in.
    /// </summary>
    public string ProjectsFolder { get; } = TestSupport.NewFolder();
    public string LibraryFolder { get; }
    public ConvertResult Result { get; }
    public ConvertStatistics Statistics { get; } = new();
    public Progress Progress { get; } = new();
    /// <summary>
    /// Every message the conversion reports, kept with its level and page. The tests search it for
    /// warnings and errors.
    /// </summary>
    public List<(MsgLevelEm Level, string Page, string Message)> Log { get; } = new();

    public Conversion() : this("Release.bprelease", "Main Process") { }

    /// <summary>
    /// The conversion runs inside the constructor, so a failing run throws from new
    /// Conversion(...). Exports are looked up under the Exports test data folder.
    /// </summary>
    internal Conversion(string export, string process, string libraryFolder = null, IEnumerable<string> policies = null, Cancellation cancellation = null, List<string> log = null, string vboFolder = null)
    {
        LibraryFolder = libraryFolder ?? TestSupport.NewFolder();
        // With no policies given, an empty list is passed rather than null.
        var settings = new ConvertSettings(true, true, false, false, LibraryFolder, vboFolder, null, policies ?? []);
        IConvertor convertor = new Convertor(TestSupport.Palette, new Linker(), new PositionsArranger());
        // The callback records each message in Log and also copies the bare message into the
        // caller's list, if one was given. The stage argument is ignored. A fresh, uncancelled
        // Cancellation is used unless the caller supplies one.
        Result = convertor.Convert(TestSupport.DataPath("Exports", export), process, ProjectsFolder, settings,
            (level, page, message, stage) => { Log.Add((level, page, message)); log?.Add(message); }, cancellation ?? new Cancellation(), Progress, Statistics);
    }

    /// <summary>
    /// Paths are resolved against the folder of the written .sherpa file. For example,
    /// ProjectFile(Convertor.PagesFolder, "Prepare.process") points into that folder's pages
    /// subfolder.
    /// </summary>
    public string ProjectFile(params string[] parts) => Path.Combine([Path.GetDirectoryName(Result.SherpaProjectFilePath), .. parts]);

    /// <summary>
    /// Blocks are matched on the InternalName of their Content element. A null name returns every
    /// block on the page.
    /// </summary>
    public static IEnumerable<XElement> Items(XDocument page, string internalName = null)
        => page.Descendants("DesignerItem").Where(i => internalName == null || i.Element("Content").Attribute("InternalName").Value == internalName);

    /// <summary>
    /// Single throws unless the block has exactly one property with that name.
    /// </summary>
    public static string Property(XElement item, string name)
        => item.Descendants("Property").Single(p => p.Attribute("Name").Value == name).Attribute("Value").Value;

    /// <summary>
    /// Each tuple is (source block id, sink block id, name of the source's exit connector), for
    /// example "True" or "False" on an If.
    /// </summary>
    public static IEnumerable<(string From, string To, string Exit)> Connections(XDocument page)
        => page.Descendants("Connection").Select(c => (c.Attribute("SourceID").Value, c.Attribute("SinkID").Value, c.Attribute("SourceConnectorName").Value));

    /// <summary>
    /// What every converted page must hold: each connection joins two blocks of the page, every
    /// block is reached from the one Start, and no two blocks share a place.
    /// </summary>
    public static void AssertLinkedFromStartWithoutOverlap(XDocument page)
    {
        // ToDictionary also fails the check if two blocks share an ID.
        var ids = Items(page).ToDictionary(i => i.Attribute("ID").Value);
        var connections = Connections(page).ToList();
        // Every connection must start and end at a block on the page, so the reach search below
        // never adds an unknown id.
        Assert.All(connections, c => Assert.True(ids.ContainsKey(c.From) && ids.ContainsKey(c.To)));
        var reached = new HashSet<string> { Items(page, "Start").Single().Attribute("ID").Value };
        // A breadth-first walk repeated until a pass adds nothing. HashSet.Add returns true only
        // for a new id, which makes it both the filter and the side effect, and ToList forces each
        // pass to run. With Start->A and A->B listed in that order, a single pass can add both
        // because reached grows during the pass; the next pass adds nothing and the loop ends.
        while (connections.Where(c => reached.Contains(c.From)).Select(c => c.To).Where(reached.Add).ToList().Count > 0) { }
        // Comparing the sorted sets fails on any block that cannot be reached from Start.
        Assert.Equal(ids.Keys.Order(), reached.Order());
        // Blocks are compared by their (Left, Top) pair. Two blocks with the same pair collapse
        // under Distinct, and the counts then differ.
        Assert.Equal(ids.Count, ids.Values.Select(i => (i.Attribute("Left").Value, i.Attribute("Top").Value)).Distinct().Count());
    }
}

/// <summary>
/// xUnit builds one Conversion and shares it across all tests of this class. The tests only read
/// it, except that the second-run test writes into its library folder.
/// </summary>
public class ConvertTests : IClassFixture<Conversion>
{
    private readonly Conversion _release;

    public ConvertTests(Conversion release) => _release = release;

    [Fact]
    public void Convert_writes_the_project_its_pages_and_the_objects_library()
    {
        var project = JObject.Parse(File.ReadAllText(_release.Result.SherpaProjectFilePath));
        var root = project["Folders"].Single();
        Assert.Equal(_release.ProjectFile("Main Process.sherpa"), _release.Result.SherpaProjectFilePath);
        Assert.Equal("Main.process", root["Files"].Single()["RelativePath"]);
        // The pages sit in a subfolder named Convertor.PagesFolder, below the folder for the main
        // process.
        var pages = root["Folders"].Single(f => (string)f["RelativePath"] == Convertor.PagesFolder)["Files"].Select(f => (string)f["RelativePath"]);
        // The expected list is in the order the project lists the pages, not sorted.
        Assert.Equal(["Prepare.process", "_Initialise_objects.process", "_Clean_Up_objects.process"], pages);
        foreach (var page in pages)
            Assert.True(File.Exists(_release.ProjectFile(Convertor.PagesFolder, page)), page);
        var objectFolder = Path.Combine(_release.LibraryFolder, "Utility Object");
        // The object folder holds links by absolute path into the library folder, not copies of
        // the files. Order makes the comparison independent of how they are listed.
        var links = root["Folders"].Single(f => (string)f["RelativePath"] == "Utility Object")["Links"].Select(l => (string)l["AbsolutePath"]).Order();
        Assert.Equal(new[] { "Do Work.process", "Utility Object - Clean Up.process", "Utility Object - Initialise.process", "Utility Object.dll" }
            .Select(f => Path.Combine(objectFolder, f)), links);
        Assert.All(links, l => Assert.True(File.Exists(l), l));
        Assert.True(File.Exists(objectFolder + ".sherpa"));
        // The object's code and its code stage are compiled into a class the blocks call.
        var library = Assembly.LoadFile(Path.Combine(objectFolder, "Utility Object.dll"));
        // The object's class exposes a static Instance field, which is read with GetValue(null).
        var instance = library.GetType("Utility_Object_Object.Utility_Object").GetField("Instance").GetValue(null);
        // The second slot receives Work's result through its by-reference parameter. Reflection's
        // Invoke writes that value back into the array.
        var arguments = new object[] { "x", null };
        instance.GetType().GetMethod("Work").Invoke(instance, arguments);
        Assert.Equal("Done: x", arguments[1]);

        var main = XDocument.Load(_release.ProjectFile("Main.process"));
        Assert.Equal("$Counter + 1", Conversion.Property(Conversion.Items(main, "Assign").First(), "Expression1"));
        Assert.Equal("$Counter -gt 1 -and $Is_Done -eq $false", Conversion.Property(Conversion.Items(main, "IfCondition").Single(), "Condition"));
        Assert.Equal("$Items", Conversion.Property(Conversion.Items(main, "ForeachRows").Single(), "Table"));
        Assert.Contains("\"Expression\":\"Counter\"", Conversion.Property(Conversion.Items(main, "InvokeCSharpCode").Single(), "Configuration"));
        var doWork = Conversion.Items(main, "ProcessContainer").Single(i => Conversion.Property(i, "DiagramName") == "\"Do Work\"");
        // The argument expression is matched as stored, with its quotes escaped as \&quot;.
        Assert.Contains("[string]$Name + \\&quot;!\\&quot;", Conversion.Property(doWork, "ProcessArguments"));
        // Data items become page variables in this order, with spaces in names turned into
        // underscores, as in Is_Done.
        Assert.Equal(["Name", "Counter", "Is_Done", "Start_Date", "Moment", "At_Time", "Duration", "Secret", "Result", "Items"],
            main.Descendants("DiagramProperty").Select(p => p.Attribute("Name").Value));
        // The date item is stored in round-trip ISO 8601 form with seven fractional digits.
        Assert.Equal("2020-01-31T00:00:00.0000000", main.Descendants("DiagramProperty").Single(p => p.Attribute("Name").Value == "Start_Date").Attribute("Value").Value);
        var work = XDocument.Load(Path.Combine(objectFolder, "Do Work.process"));
        Assert.Contains("::Instance.Work($Value, [ref] $__Result)", Conversion.Property(Conversion.Items(work, "InvokeExpression").Single(), "Expression1"));
        // Distinct keeps the first occurrence of each progress call in order, and the two end
        // calls are left out of the comparison.
        Assert.Equal(["Convert.Start", "Link.Start", "Save.Start", "Save.End"], _release.Progress.Calls.Distinct().Where(c => c != "Convert.End" && c != "Arrangement.End"));
        // The clean release must convert without any warning or error.
        Assert.DoesNotContain(_release.Log, l => l.Level >= MsgLevelEm.Warning);

        // An object whose name holds an ampersand gets its pages like any other.
        var export = Path.Combine(TestSupport.NewFolder(), "Ampersand.bprelease");
        // The name is written into the export XML as &amp;, so after parsing it contains a bare &,
        // and the library folder and file names use that bare &.
        File.WriteAllText(export, File.ReadAllText(TestSupport.DataPath("Exports", "Release.bprelease")).Replace("Utility Object", "Utility &amp; Object"));
        var ampersand = new Conversion(export, "Main Process");
        Assert.True(File.Exists(Path.Combine(ampersand.LibraryFolder, "Utility & Object", "Utility & Object - Initialise.process")));
    }

    [Fact]
    public void Converted_pages_are_linked_from_Start_and_laid_out_without_overlap()
    {
        // The invariant is checked on every page written, including the object pages that sit
        // below the project folder.
        foreach (var file in Directory.EnumerateFiles(Path.GetDirectoryName(_release.Result.SherpaProjectFilePath), "*.process", SearchOption.AllDirectories))
            Conversion.AssertLinkedFromStartWithoutOverlap(XDocument.Load(file));
        var main = XDocument.Load(_release.ProjectFile("Main.process"));
        var decision = Conversion.Items(main, "IfCondition").Single().Attribute("ID").Value;
        // The If must have exactly one False and one True exit.
        Assert.Equal(["False", "True"], main.Descendants("Connection").Where(c => c.Attribute("SourceID").Value == decision).Select(c => c.Attribute("SourceConnectorName").Value).Order());
        Assert.DoesNotContain(_release.Log, l => l.Message.StartsWith("Removed invalid connection"));
    }

    [Fact]
    public void A_second_Convert_of_the_export_reuses_the_objects_library()
    {
        var objectFolder = Path.Combine(_release.LibraryFolder, "Utility Object");
        // The write times of the library files before the second run. Unchanged times show that no
        // object file was rewritten.
        var written = Directory.GetFiles(objectFolder).ToDictionary(f => f, File.GetLastWriteTimeUtc);

        // Passing the fixture's library folder makes this run find the object already converted.
        var again = new Conversion("Release.bprelease", "Main Process", _release.LibraryFolder);

        Assert.Equal(written, Directory.GetFiles(objectFolder).ToDictionary(f => f, File.GetLastWriteTimeUtc));
        // The object's stage Work no longer appears in the statistics, while Double It still does.
        Assert.DoesNotContain(again.Statistics.Stages, s => s.Name == "Work");
        Assert.Contains(again.Statistics.Stages, s => s.Name == "Double It");
        // The new project still links the existing object page by its absolute path.
        Assert.Contains(Path.Combine(objectFolder, "Do Work.process"), File.ReadAllText(again.Result.SherpaProjectFilePath));
        Assert.True(File.Exists(again.ProjectFile(Convertor.PagesFolder, "_Initialise_objects.process")));
    }

    [Fact]
    public async Task A_VBO_that_another_VBO_uses_reaches_the_project_on_every_run_and_stays_its_dependency_in_the_library()
    {
        var library = TestSupport.NewFolder();
        // The second pass finds both VBOs already in the library, and the project must still list
        // both folders.
        for (var time = 0; time < 2; time++)
        {
            var run = new Conversion("UsesVbo.xml", "Uses Vbo", library, vboFolder: TestSupport.DataPath("Vbo"));
            var root = JObject.Parse(File.ReadAllText(run.Result.SherpaProjectFilePath))["Folders"].Single();
            Assert.Equal(["Date Tools", "Text Tools"], root["Folders"].Select(f => (string)f["RelativePath"]).Where(n => n != Convertor.PagesFolder));
        }

        var lib = await ObjectsLib.LoadAsync(library, null);

        // The library records Date Tools as depending on Text Tools, and on nothing else.
        Assert.Equal("Text Tools", Assert.Single(lib.SearchObjectByName("Date Tools").Dependencies).Name);
        Assert.Empty(lib.SearchObjectByName("Text Tools").Dependencies);
    }

    [Fact]
    public void A_stage_no_rule_knows_becomes_a_collapsed_ToDo_block_and_the_conversion_goes_on()
    {
        var single = new Conversion("Single.xml", "Single Process");

        // The unknown stage is counted once under its stage type, Skill.
        Assert.Equal(1, single.Statistics.UnconvertedActivitiesDic["Skill"]);
        var report = XDocument.Load(single.ProjectFile(Convertor.PagesFolder, "Report.process"));
        var toDo = Conversion.Items(report, "ToDoBlock").Single().Element("Content");
        Assert.Equal("Unknown Skill 'Ask Skill'", toDo.Attribute("DisplayName").Value);
        Assert.Equal("true", toDo.Attribute("IsCollapsedBlock").Value);
        Assert.Equal(2, report.Descendants("Connection").Count());
        Assert.True(File.Exists(single.Result.SherpaProjectFilePath));
    }

    [Fact]
    public void A_bad_export_fails_with_its_check_and_a_cancelled_run_stops()
    {
        // Three failures: a process name missing from the export, a file outside the Exports
        // folder that is not an export, and a run whose Cancellation was cancelled before it
        // started.
        Assert.Throws<ArgumentException>(() => new Conversion("Release.bprelease", "No Such Process"));
        Assert.Throws<ArgumentException>(() => new Conversion(Path.Combine("..", "NotAnExport.xml"), "Any"));
        var cancellation = new Cancellation();
        cancellation.Cancel();
        Assert.Throws<OperationCanceledException>(() => new Conversion("Release.bprelease", "Main Process", cancellation: cancellation));
    }
}
