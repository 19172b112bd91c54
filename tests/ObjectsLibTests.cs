/*
 * Builds a library folder by hand with one VBO, one converted object whose .sherpa project links a
 * VBO page through a dependency folder, and a folder that belongs to no object. It loads the
 * folder with ObjectsLib.LoadAsync and checks that both objects are found, that the dependency
 * resolves to the same VBO instance, that page lookup works, and that the stray folder's page is
 * deleted.
 */
using Newtonsoft.Json;
using SherpaCore.Models;

namespace BluePrismCnv.Business.Tests;

public class ObjectsLibTests
{
    /// <summary>
    /// Creates the folder if needed and writes a minimal XML page. Only the page's path and name
    /// matter to the library.
    /// </summary>
    private static string writePage(string folder, string name)
    {
        Directory.CreateDirectory(folder);
        var path = Path.Combine(folder, name + ".process");
        File.WriteAllText(path, "<Root />");
        return path;
    }

    [Fact]
    public async Task LoadAsync_reads_objects_and_vbos_with_their_dependencies_and_cleans_other_folders()
    {
        var library = TestSupport.NewFolder();
        // VBOs live under ObjectsLib.VboSubFolder, each with its .sherpa file beside its folder.
        var vboPage = writePage(Path.Combine(library, ObjectsLib.VboSubFolder, "Vbo Helper"), "Act");
        File.WriteAllText(Path.Combine(library, ObjectsLib.VboSubFolder, "Vbo Helper.sherpa"), "{}");
        var objectPage = writePage(Path.Combine(library, "Util"), "Run");
        // The object's project, as the conversion writes it: its folder, then a folder per
        // object it uses with links to that object's pages.
        var project = new SherpaProject();
        var objectFolder = new SherpaFolder("Util");
        objectFolder.AddUniqueLink(new SherpaLink(objectPage));
        var dependency = new SherpaFolder("Vbo Helper");
        dependency.AddUniqueLink(new SherpaLink(vboPage));
        objectFolder.AddUniqueFolder(dependency);
        project.AddUniqueFolder(objectFolder);
        // The project JSON, serialized with Json.NET, is what LoadAsync reads to find the object's
        // pages and dependencies.
        File.WriteAllText(Path.Combine(library, "Util.sherpa"), JsonConvert.SerializeObject(project));
        var junkPage = writePage(Path.Combine(library, "Junk"), "Old");

        // With a null callback, nothing keeps unknown folders.
        var lib = await ObjectsLib.LoadAsync(library, null);

        var util = lib.SearchObjectByName("Util");
        var vbo = lib.SearchObjectByName("Vbo Helper");
        // Junk has no .sherpa file, so it is not counted among the objects.
        Assert.Equal(2, lib.Objects.Count());
        Assert.True(vbo.IsVbo);
        // An object read from disk is neither a VBO nor new.
        Assert.False(util.IsVbo || util.IsNew);
        // Assert.Same proves the dependency folder resolves to the loaded VBO object itself, not
        // to a second copy.
        Assert.Same(vbo, Assert.Single(util.Dependencies));
        Assert.True(lib.IsContainPageByFilePath(vboPage));
        Assert.Equal(["Run"], util.Pages.Select(p => p.Name));
        // A folder that is not an object is emptied when no callback keeps it.
        Assert.False(File.Exists(junkPage));
    }
}
