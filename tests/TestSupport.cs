/*
 * Supplies helpers shared by the tests and hand-written implementations of the library's callback
 * interfaces. Cancellation throws once cancelled, Progress logs each phase start or end as a
 * string, and ConvertStatistics tallies every added stage or step by status and activity. Each
 * test owns the instances it creates, while the palette is built once and shared.
 */
using BluePrismCnv.Business.BluePrism.Models;
using BluePrismCnv.Business.Sherpa;
using Helpers;
using SherpaCore;

namespace BluePrismCnv.Business.Tests;

/// <summary>
/// What the tests share: the data files, the palette, a scratch folder, and the caller's parts
/// (cancellation, progress, statistics) that the library is handed.
/// </summary>
internal static class TestSupport
{
    /// <summary>
    /// For example, DataPath("a", "b") gives the base directory, then Data, a and b.
    /// </summary>
    public static string DataPath(params string[] parts) => Path.Combine([AppContext.BaseDirectory, "Data", .. parts]);

    /// <summary>
    /// Lazy loads toolbox.txt only on first use of Palette and then returns the same instance to
    /// every caller.
    /// </summary>
    private static readonly Lazy<BlocksPalette> palette = new(() => new(Path.Combine(AppContext.BaseDirectory, "SherpaCore", "toolbox.txt")));
    public static BlocksPalette Palette => palette.Value;

    public static string NewFolder()
    {
        // The "N" format gives 32 hex digits without hyphens, so each call makes a fresh folder
        // under bpcnv-tests in the temp path.
        var folder = Path.Combine(Path.GetTempPath(), "bpcnv-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }
}

public class Cancellation : ICancellationCheck, ICancel
{
    public bool IsCancelled { get; private set; }
    public void Cancel() => IsCancelled = true;
    public void Check()
    {
        if (IsCancelled) throw new OperationCanceledException();
    }
}

public class Progress : IProgessCallback
{
    public record Step(Action Start, Action End) : IStartEndCallback;
    public List<string> Calls { get; } = new();
    public IStartEndCallback Convert => new Step(() => Calls.Add("Convert.Start"), () => Calls.Add("Convert.End"));
    /// <summary>
    /// Each access builds a new Step; Link records only a start and Arrangement only an end, their
    /// other action being null.
    /// </summary>
    public IStartEndCallback Link => new Step(() => Calls.Add("Link.Start"), null);
    public IStartEndCallback Arrangement => new Step(null, () => Calls.Add("Arrangement.End"));
    public IStartEndCallback Save => new Step(() => Calls.Add("Save.Start"), () => Calls.Add("Save.End"));
}

public class ConvertStatistics : IConvertStatistics
{
    private readonly Dictionary<ConvertStatusEm, Dictionary<string, int>> _byStatus = new();
    public List<(string Name, ConvertStatusEm Status)> Stages { get; } = new();
    private IReadOnlyDictionary<string, int> of(ConvertStatusEm status) => _byStatus.GetValueOrDefault(status) ?? new();
    /// <summary>
    /// Counts Stages by stage name regardless of status, so two adds for a stage named Init map
    /// Init to 2.
    /// </summary>
    public IReadOnlyDictionary<string, int> TotalActivitiesDic => Stages.GroupBy(s => s.Name).ToDictionary(g => g.Key, g => g.Count());
    public IReadOnlyDictionary<string, int> ConvertedActivitiesDic => of(ConvertStatusEm.Ok);
    public IReadOnlyDictionary<string, int> UnconvertedActivitiesDic => of(ConvertStatusEm.Unconverted);
    public IReadOnlyDictionary<string, int> HalfConvertedActivitiesDic => of(ConvertStatusEm.HalfConverted);
    public void Add(in XStage xStage, in ConvertStatusEm status) => add(xStage.Type.ToString(), status, xStage.Name);
    public void Add(in XStep xStep, in ConvertStatusEm status) => add(xStep.Action?.Id.ToString() ?? "Step", status, xStep.StageOwner.Name);
    private void add(string activity, ConvertStatusEm status, string name)
    {
        var counts = _byStatus.TryGetValue(status, out var c) ? c : _byStatus[status] = new();
        // GetValueOrDefault gives 0 for an unseen activity, so the first add stores 1.
        counts[activity] = counts.GetValueOrDefault(activity) + 1;
        Stages.Add((name, status));
    }
}
