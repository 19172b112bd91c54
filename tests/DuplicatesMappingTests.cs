/*
 * Scans the Exports folder for a page name that more than one process uses. It checks the map text
 * that names each copy after its process, then writes that map to a file, reads it back with Load,
 * and checks that a missing map file loads as empty.
 */
using BluePrismCnv.Business.BluePrism;

namespace BluePrismCnv.Business.Tests;

public class DuplicatesMappingTests
{
    [Fact]
    public void CreateMap_names_the_page_two_processes_share_and_Load_reads_it_back()
    {
        var counts = new List<int>();
        // The first callback receives a count, and the second one is ignored here.
        var creator = new DuplicatesMappingCreator(count => counts.Add(count), _ => { });

        var map = creator.CreateMap(TestSupport.DataPath("Exports"), _ => { }, new Cancellation());

        // Each line maps "[process]⛒[page]" to "process - page". The lines are sorted first, so
        // the order of the map does not matter.
        Assert.Equal(
            "[Main Process]⛒[Prepare] → [Main Process - Prepare]" + Environment.NewLine +
            "[Single Process]⛒[Prepare] → [Single Process - Prepare]",
            string.Join(Environment.NewLine, map.Split(Environment.NewLine).Order()));
        // The count callback was called once, with 3.
        Assert.Equal([3], counts);

        var mapFile = Path.Combine(TestSupport.NewFolder(), DuplicatesMappingCreator.DuplicatesMapFileName);
        File.WriteAllText(mapFile, map);
        var loaded = DuplicatesMappingCreator.Load(mapFile);
        Assert.Equal("Single Process - Prepare", loaded["[Single Process]⛒[Prepare]"]);
        Assert.Equal(2, loaded.Count);
        // A map file that does not exist gives an empty result and does not throw.
        Assert.Empty(DuplicatesMappingCreator.Load(mapFile + ".missing"));
    }
}
