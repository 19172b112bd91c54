/*
 * Immutable set of options for a conversion run: flags, folder paths, a sequence of file paths,
 * and an optional async string predicate that defaults to null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BluePrismCnv.Business
{
    public record class ConvertSettings
    (
        bool IsCleanProjectResultFolder,
        bool IsCollapsedToDoContainers,
        bool IsAddStopForToDoContainers,
        bool IsOuterXmlAsToDoName,
        string ObjectsLibraryFolder,
        string VBOFolder,
        string ExternalDllsFolder,
        IEnumerable<string> ConvertPoliticsFilePaths,
        Func<string, Task<bool>>? IsCleanObjFilesFunc = null
    );
}
