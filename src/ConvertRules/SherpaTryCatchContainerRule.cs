/*
 * Converts a try-catch container stage into a "TryCatchContainer" block whose collapsed state
 * comes from the convert policy. The result always carries the stage's NextId, and it carries the
 * error connector's target as ErrorId when one exists. The display name is set on the result
 * before it is returned.
 */
using BluePrismCnv.Business.BluePrism.Models;
using Helpers;
using SherpaCore;
using SherpaCore.Models;
using System;

namespace BluePrismCnv.Business.ConvertRules
{
    /// <summary>
    /// Правило для конвертации стадии 'SherpaTryCatchContainer' в блок 'TryCatchContainer'.
    /// </summary>
    internal class SherpaTryCatchContainerRule : Rule<SherpaTryCatchContainerRule>
    {
        protected override RuleConvertResult _convert(XStage xStage, ConvertContext contex)
        {
            // Unlike ChoiceStartRule, this uses the shared IsMatch check, which raises an
            // ArgumentException before the cast can fail.
            _checkIsRuleMatched(xStage);
            XSherpaTryCatchContainer xTryCatchContainer = (XSherpaTryCatchContainer)xStage;

            var trycatchDesignItem = DesignerItem.Create(contex.BlocksPalette, "TryCatchContainer", xStage.Stageid);
            trycatchDesignItem.Content.IsCollapsedBlock = contex.ConvertPolicy.IsCollapsedTryCatchValue;

            TryCatchConvertResult tryCatchConvertResult;
            // When there is no error connector, a warning is logged and ErrorId stays unset. The
            // stage is still converted rather than rejected.
            if (xTryCatchContainer.ErrorId == null)
            {
                contex.AddMessageToLogWithHead(MsgLevelEm.Warning, xStage, "The stage hasn't error connector.");
                tryCatchConvertResult = new TryCatchConvertResult
                {
                    HeadItem = trycatchDesignItem,
                    SubsheetId = xStage.Subsheet.SubsheetId,
                    NextId = xStage.NextId
                };
            }
            else
                tryCatchConvertResult = new TryCatchConvertResult
                {
                    HeadItem = trycatchDesignItem,
                    ErrorId = xTryCatchContainer.ErrorId,
                    SubsheetId = xStage.Subsheet.SubsheetId,
                    NextId = xStage.NextId
                };
            _setDisplayName(tryCatchConvertResult, xStage);

            return tryCatchConvertResult;
        }
    }
}
