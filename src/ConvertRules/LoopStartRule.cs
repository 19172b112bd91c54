/*
 * Converts a loop-start stage into a "ForeachRows" block over the collection named by the stage's
 * loopdata element. The loop body starts at the stage's success link, and flow continues to NextId
 * after the loop.
 */
using BluePrismCnv.Business.BluePrism;
using BluePrismCnv.Business.BluePrism.Models;
using Helpers;
using SherpaCore;
using SherpaCore.Models;
using System;

namespace BluePrismCnv.Business.ConvertRules
{
    /// <summary>
    /// Правило для конвертации стадии 'LoopStart' в блок 'ForEach'.
    /// </summary>
    internal class LoopStartRule : Rule<LoopStartRule>
    {
        protected override RuleConvertResult _convert(XStage xStage, ConvertContext contex)
        {
            _checkIsRuleMatched(xStage);

            var foreachDesignItem = DesignerItem.Create(contex.BlocksPalette, "ForeachRows", xStage.Stageid);
            var loopdataElement = xStage.Element.GetChild("loopdata");
            // The same loopdata text fills both the Table property and the Row property below.
            string expression = loopdataElement.InnerXml();

            var prTable = foreachDesignItem.Content.Properties["Table"];
            IExConverters.setPropertyFromExpression(prTable, expression.WrapWithSqureBrackets(), in contex, xStage);
            var prRow = foreachDesignItem.Content.Properties["Row"];
            // Row uses the same expression, but the callback appends "_Row" to the converted table
            // name. For example, a table named Customers yields Customers_Row.
            IExConverters.setPropertyFromExpression(prRow, expression.WrapWithSqureBrackets(), in contex, xStage, table => table + "_Row");

            var foreachResult = new ForEachConvertResult
            {
                HeadItem = foreachDesignItem,
                SubsheetId = xStage.Subsheet.SubsheetId,
                BodyStartId = (Guid)xStage.OnSuccessId,
                NextId = xStage.NextId
            };

            _setDisplayName(foreachResult, xStage);

            return foreachResult;
        }
    }
}
