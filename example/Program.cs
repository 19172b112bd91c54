// The caller's part: builds what the desktop program builds (the palette, the convertor with its
// linker and arranger, cancellation, progress and statistics), lists the processes of an export and
// converts each one.
// Usage: <export file> <projects folder> <objects library folder> [VBO folder] [convert policy files...]
using BluePrismCnv.Business;
using BluePrismCnv.Business.BluePrism.Models;
using BluePrismCnv.Business.Sherpa;
using Helpers;
using SherpaCore;
using SherpaCore.Models;

// Checks the arguments, then builds a convertor from the palette, a linker and an arranger, and
// converts each process that the export lists into the projects folder. Each process gets a
// statistics pass that only counts stages, then the conversion itself, which prints counts per
// status and activity and the path of the written project. Cancellation, Progress, StageCounter
// and ConvertStatistics are the callbacks handed to the convertor. Each process gets new ones, so
// counts do not carry over between processes. The exit code is 2 for too few arguments, 1 for a
// missing export or a caught failure, and 0 otherwise.
if (args.Length < 3)
{
    Console.Error.WriteLine("Usage: <export file> <projects folder> <objects library folder> [VBO folder] [convert policy files...]");
    return 2;
}

if (!File.Exists(args[0]))
{
    Console.Error.WriteLine($"The export '{args[0]}' does not exist.");
    return 1;
}

var palette = new BlocksPalette(Path.Combine(AppContext.BaseDirectory, "SherpaCore", "toolbox.txt"));
IConvertor convertor = new Convertor(palette, new Linker(), new PositionsArranger());
// The VBO folder is optional at args[3], and every argument after it is a policy file path; with
// four or fewer arguments, Skip(4) gives an empty list.
var settings = new ConvertSettings(
    IsCleanProjectResultFolder: true, IsCollapsedToDoContainers: true, IsAddStopForToDoContainers: false, IsOuterXmlAsToDoName: false,
    ObjectsLibraryFolder: args[2], VBOFolder: args.Length > 3 ? args[3] : null, ExternalDllsFolder: null,
    ConvertPoliticsFilePaths: args.Skip(4).ToList());
void log(MsgLevelEm level, string page, string message, StageEm stage) => Console.WriteLine($"[{level}] {page} ({stage}): {message}");

try
{
    foreach (var process in convertor.GetBluePrismProcessesNames(args[0]))
    {
        var stages = new StageCounter();
        // Each stage the statistics pass reports increments StageCounter.Count once.
        convertor.CollectStatistics(args[0], process, log, new Cancellation(), stages);
        Console.WriteLine($"Process '{process}': {stages.Count} stages to convert.");

        var statistics = new ConvertStatistics();
        var result = convertor.Convert(args[0], process, args[1], settings, log, new Cancellation(), new Progress(), statistics);
        // Each status prints with its activity counts, such as "Ok: Decision 3, Navigate 1".
        foreach (var (status, counts) in statistics.ByStatus)
            Console.WriteLine($"  {status}: {string.Join(", ", counts.Select(c => $"{c.Key} {c.Value}"))}");
        Console.WriteLine($"Project written: {result.SherpaProjectFilePath}");
    }
    return 0;
}
catch (Exception e) when (e is OperationCanceledException or IOException or UnauthorizedAccessException or System.Xml.XmlException or ArgumentException or InvalidOperationException)
{
    // Only the exception types listed in the filter end here with exit code 1; any other exception
    // propagates out of the program.
    Console.Error.WriteLine($"The export '{args[0]}' could not be converted: {e.Message}");
    return 1;
}

class Cancellation : ICancellationCheck, ICancel
{
    /// <summary>
    /// Once set, the flag makes every later Check throw OperationCanceledException, which the catch
    /// above turns into exit code 1.
    /// </summary>
    private bool _isCancelled;
    public void Cancel() => _isCancelled = true;
    public void Check()
    {
        if (_isCancelled) throw new OperationCanceledException();
    }
}

class Progress : IProgessCallback
{
    /// <summary>
    /// Only Convert and Save print, at their start; every other start and end action is left null.
    /// </summary>
    record Step(Action Start, Action End) : IStartEndCallback;
    public IStartEndCallback Convert { get; } = new Step(() => Console.WriteLine("Converting..."), null);
    public IStartEndCallback Link { get; } = new Step(null, null);
    public IStartEndCallback Arrangement { get; } = new Step(null, null);
    public IStartEndCallback Save { get; } = new Step(() => Console.WriteLine("Saving..."), null);
}

class StageCounter : IStatistics
{
    public int Count { get; private set; }
    public void Add(in string processName, in XStage xStage) => Count++;
}

/// <summary>
/// Counts the statuses given per activity (stage type, or step action).
/// </summary>
class ConvertStatistics : IConvertStatistics
{
    public Dictionary<ConvertStatusEm, Dictionary<string, int>> ByStatus { get; } = new();
    /// <summary>
    /// A status that was never added gives an empty dictionary, so the three properties below are
    /// never null.
    /// </summary>
    private IReadOnlyDictionary<string, int> of(ConvertStatusEm status) => ByStatus.GetValueOrDefault(status) ?? new();
    /// <summary>
    /// Sums each activity over all statuses: Decision with 2 Ok and 1 Unconverted gives Decision 3.
    /// </summary>
    public IReadOnlyDictionary<string, int> TotalActivitiesDic
        => ByStatus.Values.SelectMany(d => d).GroupBy(kv => kv.Key).ToDictionary(g => g.Key, g => g.Sum(kv => kv.Value));
    public IReadOnlyDictionary<string, int> ConvertedActivitiesDic => of(ConvertStatusEm.Ok);
    public IReadOnlyDictionary<string, int> UnconvertedActivitiesDic => of(ConvertStatusEm.Unconverted);
    public IReadOnlyDictionary<string, int> HalfConvertedActivitiesDic => of(ConvertStatusEm.HalfConverted);
    public void Add(in XStage xStage, in ConvertStatusEm status) => add(xStage.Type.ToString(), status);
    /// <summary>
    /// A step without an action is counted under "Step", any other under its action's Id.
    /// </summary>
    public void Add(in XStep xStep, in ConvertStatusEm status) => add(xStep.Action?.Id.ToString() ?? "Step", status);
    private void add(string activity, ConvertStatusEm status)
    {
        // The first add for a status creates its dictionary, and GetValueOrDefault gives 0 for a
        // new activity, so its first count is 1.
        var counts = ByStatus.TryGetValue(status, out var found) ? found : ByStatus[status] = new();
        counts[activity] = counts.GetValueOrDefault(activity) + 1;
    }
}
