/*
 * Turns a page-reference stage into a ProcessContainer keyed by the stage id. The processid child
 * names a page of the same process, whose name becomes the DiagramName. The stage's inputs and
 * outputs become ProcessArguments.
 */
using BluePrismCnv.Business.BluePrism.Models;
using BluePrismCnv.Business.Sherpa;
using Helpers;
using SherpaCore;
using SherpaCore.Models;
using System;

namespace BluePrismCnv.Business.ConvertRules
{
    internal class SubSheetRule : WithArgumentsRule<SubSheetRule>
    {
        protected override RuleConvertResult _convert(XStage xStage, ConvertContext contex)
        {
            _checkIsRuleMatched(xStage);

            var item = DesignerItem.Create(contex.BlocksPalette, "ProcessContainer", xStage.Stageid);

            var processIdString = XmlHelper.InnerXml(Helpers.XmlHelper.GetChild(xStage.Element, "processid"));
            // new Guid throws a FormatException when the processid text is not a valid GUID, so a
            // malformed reference stops this conversion.
            var processGuid = new Guid(processIdString);

            if (xStage.Subsheet.Process.SubsheetsDic.ContainsKey(processGuid))
            {
                var processname = xStage.Subsheet.Process.SubsheetsDic[processGuid].Name;
                item.Content.Properties["DiagramName"].Value = processname.WrapWithQuotes();
            }
            else
            {
                // When no page has that id, the error is logged and conversion continues;
                // DiagramName keeps the value the block was created with.
                contex.AddMessageToLogWithHead(MsgLevelEm.Error, xStage, $"Could not found process with processid='{processGuid}'.");
            }

            

            var arguments = argumentsConvert(xStage.GetInputs(), xStage.GetOutputs(), xStage, contex);

            if (arguments is not null)
                item.Content.Properties["ProcessArguments"].Value = arguments;

            var result = new RuleConvertResult()
            {
                HeadItem = item,
                SubsheetId = xStage.Subsheet.SubsheetId,
                NextId = xStage.NextId
            };

            _setDisplayName(result, xStage);     

            var narrativeElement = Helpers.XmlHelper.GetChild(xStage.Element, "narrative");
            var descr = narrativeElement is null ? null : XmlHelper.InnerXml(narrativeElement, true);

            // The narrative is appended on a new line after _setDisplayName has run, so it follows
            // whatever display name that call left. A missing or blank narrative adds nothing.
            if (!string.IsNullOrWhiteSpace(descr))
            {
                item.Content.DisplayName += Environment.NewLine + descr;
            }



            return result;
        }
    }
}
