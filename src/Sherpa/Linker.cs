using System;
using System.Collections.Generic;
using System.Linq;

using SherpaCore;
using SherpaCore.Models;

using BluePrismCnv.Business.BluePrism;
using BluePrismCnv.Business.BluePrism.Models;

using Helpers;
using BluePrismCnv.Business.ConvertRules;

namespace BluePrismCnv.Business.Sherpa
{
    /// <summary>
    /// Represents converted process page elements linker
    /// </summary>
    public partial class Linker : SherpaPage.FriendToLinker, ILinker
    {
        void ILinker.Link(SherpaPage page, in Guid subsheetId, in IEnumerable<RuleConvertResult> convertResult, in string bpProcessName, in ConvertContext contex)
            => Link(page, in subsheetId, in convertResult, in bpProcessName, in contex);

        /// <summary>
        /// Connects every result of the page to what follows it: its NextId through LinkCases, and
        /// its other exits (getExits) through AddConnection. An exit whose block is not on the page
        /// is left unlinked, as LinkCases leaves a NextId.
        /// </summary>
        internal void Link(SherpaPage page, in Guid subsheetId, in IEnumerable<RuleConvertResult> convertResult, in string bpProcessName, in ConvertContext contex)
        {
            contex.Cancellation.Check();
            contex.ProgessCallback.Link.Start?.Invoke();
            var connections = get_Connections(page);
            foreach (var result in convertResult)
            {
                contex.Cancellation.Check();
                LinkCases(result, in convertResult, in connections);
                foreach (var (id, connectorName) in getExits(result))
                {
                    var next = convertResult.FirstOrDefault(r => r.HeadItem.ID == id);
                    if (next != null)
                        AddConnection(in connections, in result, in next, in connectorName, in bpProcessName, in contex, page);
                }
            }
        }

        /// <summary>
        /// The exits of a result besides NextId, each with its output connector: the two branches of
        /// an If, the body of a ForEach, each choice of a WaitStart, and the error path of any result.
        /// </summary>
        internal static IEnumerable<(Guid? Id, string ConnectorName)> getExits(RuleConvertResult result)
        {
            switch (result)
            {
                case IfConvertResult ifResult:
                    yield return (ifResult.OnTrueId, "True");
                    yield return (ifResult.OnFalseId, "False");
                    break;
                case ForEachConvertResult forEachResult:
                    yield return (forEachResult.BodyStartId, forEachResult.OutIterationConnection);
                    break;
                case WaitStartResult waitStartResult:
                    var number = 0;
                    foreach (var choice in waitStartResult.Choices)
                        yield return (choice.HeadItem.ID, $"Choice{++number}");
                    break;
            }
            if (result.ErrorId != null)
                yield return (result.ErrorId, "Error");
        }

        /// <summary>
        /// Comment blocks take no incoming connection, so such an attempt is only logged as a
        /// warning. Any exception from building or adding the connection is logged as an error, and
        /// linking of the page goes on.
        /// </summary>
        internal static void AddConnection(in SherpaPage.ConnectionsList connections, in RuleConvertResult convertResult,
            in RuleConvertResult next, in string outConnectorName, in string bpProcessName, in ConvertContext contex, SherpaPage page)
        {
            if (next.HeadItem.Content.InternalName == "Comment")
            {
                contex.AddMessageToLog.Invoke(MsgLevelEm.Warning, bpProcessName + "::" + page.ProcessName,
                    $"Trying adding connector to Comment block ({next.HeadItem.ID}).", StageEm.Other);
                return;
            }

            try
            {
                connections.Add(convertResult.HeadItem.To(next.HeadItem, outConnectorName, "Input"));
            }
            catch (Exception e)
            {
                contex.AddMessageToLog.Invoke(MsgLevelEm.Error, bpProcessName + "::" + page.ProcessName,
                    $"Some topological issue was raised exception: {e.Message}.", StageEm.Other);
            }
        }

        /// <summary>
        /// Connects the "Next" output to the result whose head ID equals NextId. Without a match
        /// nothing is linked or logged, and exceptions are not caught here.
        /// </summary>
        internal static void LinkCases(RuleConvertResult convertResult, in IEnumerable<RuleConvertResult> convertResults, in SherpaPage.ConnectionsList connections)
        {
            var next = convertResults.FirstOrDefault(r => r.HeadItem.ID == convertResult.NextId);

            if (next != null)
            {
                connections.Add(convertResult.HeadItem.To(next.HeadItem, "Next", "Input"));
            }
        }
    }
}
