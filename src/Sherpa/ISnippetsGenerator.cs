/*
 * Generates snippets from a VBO folder into a library folder, with logging and cancellation
 * checks.
 */
using Helpers;

namespace BluePrismCnv.Business.Sherpa;

public interface ISnippetsGenerator
{
    void GenerateSnippets(in string vboFolderForSnippets, in string sherpaLibraryFolder,
                          in Action<string> addMessageToLog,
                          in ICancellationCheck cancellation);
}
