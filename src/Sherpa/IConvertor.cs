/*
 * Contract for the converter: it lists the process names in a project file, converts one named
 * process into a projects folder, or only gathers that process's statistics.
 */
using Helpers;
using SherpaCore.Models;

namespace BluePrismCnv.Business.Sherpa;

public interface IConvertor
{
    IEnumerable<string> GetBluePrismProcessesNames(in string bluePrismProjectFile);

    /// <summary>
    /// The log callback takes a level, two strings and a stage, and cancellation and progress are
    /// passed in.
    /// </summary>
    ConvertResult Convert(in string bluePrismProjectFile, in string bluePrismProcessName, in string sherpaProjectsFolder,
                          in ConvertSettings settings, in Action<MsgLevelEm, string, string, StageEm> addMessageToLog,
                          in ICancellationCheck cancellation, in IProgessCallback progessCallback, in IConvertStatistics statistics);

    void CollectStatistics(in string bluePrismProjectFile, in string bluePrismProcessName, in Action<MsgLevelEm, string, string, StageEm> addMessageToLog,
                           in ICancellationCheck cancellation, in IStatistics statistics);
}
