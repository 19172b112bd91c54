/*
 * Turns a process-call stage into a StartBackgroundRobot block keyed by the stage's id. The
 * process name comes from the stage's ProcessId, and the argument list is built from its inputs
 * and outputs. The robot file property always gets fixed text, so an error-level log entry is
 * written for every stage this rule converts. The result continues to the stage's NextId within
 * its own subsheet.
 */
using BluePrismCnv.Business.BluePrism.Models;
using BluePrismCnv.Business.Sherpa;
using Helpers;
using SherpaCore;
using SherpaCore.Models;
using System;
using System.Linq;

namespace BluePrismCnv.Business.ConvertRules
{
    internal class ProcessRule : WithArgumentsRule<ProcessRule>
    {
        protected override RuleConvertResult _convert(XStage xStage, ConvertContext contex)
        {
            _checkIsRuleMatched(xStage);

            var xProcessStage = (XProcessStage)xStage;

            var converted = DesignerItem.Create(contex.BlocksPalette, "StartBackgroundRobot", xProcessStage.Stageid);

            converted.Content.Properties["NameProcess"].Value = xProcessStage.ProcessId.ToString().WrapWithQuotes();
            converted.Content.Properties["NameFileRobot"].Value = "TODO.robot".WrapWithQuotes();

            contex.AddMessageToLogWithHead(MsgLevelEm.Error, xStage, $"'{xProcessStage.Name}' - requires replacing 'TODO.robot' with the real name and path to the robot.");

            var outputs = xProcessStage.GetOutputs();

            // WaitForExit is set only when the called process has at least one output. With no
            // outputs, the property keeps whatever value the palette block was created with.
            if (outputs.Count() > 0)
            {
                converted.Content.Properties["WaitForExit"].Value = "True";
            }

            string? arguments = argumentsConvert(xProcessStage.GetInputs(), outputs, xStage, contex);

            if (arguments is not null)
            {
                converted.Content.Properties["ProcessArguments"].Value = arguments;
            }


            var result = new RuleConvertResult
            {
                HeadItem = converted,
                SubsheetId = xProcessStage.Subsheet.SubsheetId,
                NextId = xProcessStage.NextId,
            };

            _setDisplayName(result, xProcessStage);

            return result;
        }
    }
}
