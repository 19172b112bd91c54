/*
 * Checks that snippet generation turns a folder of object pages into one snippet file per object,
 * holding that page call's names and arguments. Running the generator twice into the same library
 * shows a re-run logs a re-creation and replaces the file rather than adding one.
 */
using System.Xml.Linq;
using BluePrismCnv.Business.Sherpa;
using Newtonsoft.Json.Linq;

namespace BluePrismCnv.Business.Tests;

/// <summary>
/// xUnit creates one Conversion and hands it to every test in the class, so the release's library
/// is shared rather than rebuilt per test.
/// </summary>
public class SnippetsTests : IClassFixture<Conversion>
{
    private readonly Conversion _release;

    public SnippetsTests(Conversion release) => _release = release;

    [Fact]
    public void GenerateSnippets_writes_a_call_of_each_object_page_with_its_arguments()
    {
        // A folder of converted objects: one sub-folder per object, holding its pages.
        var objects = TestSupport.NewFolder();
        var objectFolder = Directory.CreateDirectory(Path.Combine(objects, "Utility Object")).FullName;
        foreach (var page in Directory.GetFiles(Path.Combine(_release.LibraryFolder, "Utility Object"), "*.process"))
            File.Copy(page, Path.Combine(objectFolder, Path.GetFileName(page)));
        var library = TestSupport.NewFolder();
        var log = new List<string>();
        ISnippetsGenerator generator = new SnippetsGenerator(TestSupport.Palette);

        generator.GenerateSnippets(objects, library, log.Add, new Cancellation());

        // Assert.Single fails unless the object's folder holds exactly one file, and returns that
        // path.
        var snippet = XDocument.Load(Assert.Single(Directory.GetFiles(Path.Combine(library, "Utility Object"))));
        var content = snippet.Root.Element("DesignerItems").Element("DesignerItem").Element("Content");
        Assert.Equal("ProcessContainer", content.Attribute("InternalName").Value);
        Assert.Equal("Do Work (Utility Object)", content.Attribute("DisplayName").Value);
        Assert.Equal("\"Do Work\"", Conversion.Property(snippet.Root, "DiagramName"));
        // The property value is a quoted string, as with DiagramName above, so the quotes are
        // trimmed before the JSON array is parsed.
        var arguments = JArray.Parse(Conversion.Property(snippet.Root, "ProcessArguments").Trim('"'));
        Assert.Equal(["Value In Text", "Result Out Text"], arguments.Select(a => $"{a["Name"]} {a["Direction"]} {a["Type"]}"));

        generator.GenerateSnippets(objects, library, log.Add, new Cancellation());

        Assert.Equal(["The snippets for the 'Utility Object' object was created.", "The snippets for the 'Utility Object' object was re-created."], log);
        Assert.Single(Directory.GetFiles(Path.Combine(library, "Utility Object")));
    }
}
