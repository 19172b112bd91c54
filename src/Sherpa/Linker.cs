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
                _ = connections.Add(convertResult.HeadItem.To(next.HeadItem, outConnectorName, "Input"));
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
                _ = connections.Add(convertResult.HeadItem.To(next.HeadItem, "Next", "Input"));
            }
        }
    }
}
