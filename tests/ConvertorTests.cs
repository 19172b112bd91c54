/*
 * Calls Convertor directly without writing a project. It lists the process names of a release file
 * and of a single-process export. It also collects per-page stage statistics through a recording
 * IStatistics, which must count only the stages that are not ignored, with nothing logged.
 */
using BluePrismCnv.Business.BluePrism.Models;
using BluePrismCnv.Business.Sherpa;
using SherpaCore.Models;

namespace BluePrismCnv.Business.Tests;

public class ConvertorTests
{
    /// <summary>
    /// A recording IStatistics that stores each (page, stage name) pair it receives, so counts per
    /// page can be compared.
    /// </summary>
    private class Statistics : IStatistics
    {
        public List<(string Page, string Stage)> Added { get; } = new();
        public void Add(in string processName, in XStage xStage) => Added.Add((processName, xStage.Name));
    }

    private static IConvertor newConvertor() => new Convertor(TestSupport.Palette, new Linker(), new PositionsArranger());

    [Fact]
    public void GetBluePrismProcessesNames_lists_the_processes_of_a_release_and_of_a_single_export()
    {
        var convertor = newConvertor();
        Assert.Equal(["Main Process"], convertor.GetBluePrismProcessesNames(TestSupport.DataPath("Exports", "Release.bprelease")));
        Assert.Equal(["Single Process"], convertor.GetBluePrismProcessesNames(TestSupport.DataPath("Exports", "Single.xml")));
    }

    [Fact]
    public void CollectStatistics_counts_every_stage_not_ignored_of_the_process_and_its_objects_by_page()
    {
        var statistics = new Statistics();
        var log = new List<string>();

        newConvertor().CollectStatistics(TestSupport.DataPath("Exports", "Release.bprelease"), "Main Process",
            (level, page, message, stage) => log.Add(message), new Cancellation(), statistics);

        // For example, three Add calls for page "Prepare" give the entry ["Prepare"] = 3.
        var byPage = statistics.Added.GroupBy(a => a.Page).ToDictionary(g => g.Key, g => g.Count());
        // Object pages are keyed as "object::page", so pages of different objects cannot collide
        // with process pages.
        Assert.Equal(new Dictionary<string, int>
        {
            ["Main"] = 10,
            ["Prepare"] = 3,
            ["Utility Object::Utility Object - Initialise"] = 2,
            ["Utility Object::Utility Object - Clean Up"] = 2,
            ["Utility Object::Do Work"] = 3,
        }, byPage);
        // Data, collection, process info and sub-sheet call stages are not counted.
        Assert.DoesNotContain(statistics.Added, a => a.Stage is "Counter" or "Items" or "Main Process" or "Prepare");
        // The release gives no message of any level while collecting.
        Assert.Empty(log);
    }
}
