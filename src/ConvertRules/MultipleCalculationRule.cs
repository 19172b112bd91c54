/*
 * Splits a multiple-calculation stage into Assign blocks holding up to ten assignments each,
 * chained in step order. The first block takes the stage's id and the last links to the stage's
 * next id. Blocks are built back to front, so each one already knows the id of the block after it.
 */
using BluePrismCnv.Business.BluePrism.Models;
using Helpers;
using SherpaCore;
using SherpaCore.Models;
using System.Xml.Linq;

namespace BluePrismCnv.Business.ConvertRules
{
    /// <summary>
    /// BP <see cref="XStage"/> type 'MultipleCalculation'
    /// </summary>
    internal class MultipleCalculationRule : Rule<MultipleCalculationRule>
    {
        protected override RuleConvertResult _convert(XStage xStage, ConvertContext contex)
        {
            _checkIsRuleMatched(xStage);

            var xSteps = xStage.Element.GetChild("steps").GetChildren("calculation");

            // Ceiling division by ten with a floor of one: 23 steps give 2 plus 1 for the
            // remainder, so 3 blocks; 20 give 2; 5 give 0, raised to 1. Zero steps also give one
            // empty block.
            var assignBlockCount = xSteps.Count() / 10;

            assignBlockCount = assignBlockCount > 0
                ? xSteps.Count() % 10 == 0 ? assignBlockCount : assignBlockCount + 1
                : 1;

            List<RuleConvertResult> resultList = new();

            // Block i links to the head of block i+1, which was inserted just before it. Inserting
            // at index 0 leaves the list in forward order. Only block 0 gets the stage id; the
            // others are passed a null id.
            for (int i = assignBlockCount - 1; i >= 0; i--)
            {
                resultList.Insert(
                                  0,
                                  convertAssignCodeBlock(i == 0 ? xStage.Stageid : null,
                                                         xStage,
                                                         i == assignBlockCount - 1 ? xStage.NextId : resultList.First().HeadItem.ID,
                                                         contex,
                                                         xSteps.Skip(i * 10)
                                                               .Take(10)));
            }

            // The display name is set on the first block only.
            var result = resultList.First();
            _setDisplayName(result, xStage);

            return new MultipleConvertResult
            {
                Results = resultList,
            };
        }

        internal static RuleConvertResult convertAssignCodeBlock(in Guid? id,
                                                                 in XStage xStage,
                                                                 in Guid? nextId,
                                                                 in ConvertContext contex,
                                                                 in IEnumerable<XElement> xCalculations)
        {
            var headItem = DesignerItem.Create(contex.BlocksPalette, "Assign", id);

            // Property suffixes start at 1 and rise with each step, so a chunk of ten fills
            // Variable1..Variable10 and Expression1..Expression10.
            int i = 1;

            foreach (var xmlStep in xCalculations)
            {
                var variableExpression = xmlStep.GetAttribute("stage");
                // The target stage name is bracketed unless it already is, e.g. "Total" becomes
                // "[Total]", before it is handed to the converter.
                variableExpression = variableExpression.IsWrapedBySqureBrackets() ? variableExpression : variableExpression.WrapWithSqureBrackets();

                IExConverters.setPropertyFromExpression(headItem.Content.Properties[$"Variable{i}"], variableExpression, contex, xStage);

                var valueExpression = xmlStep.GetAttribute("expression", true);

                IExConverters.setPropertyFromExpression(headItem.Content.Properties[$"Expression{i}"], valueExpression, contex, xStage);

                i++;
            }

            return new RuleConvertResult
            {
                HeadItem = headItem,
                SubsheetId = xStage.Subsheet.SubsheetId,
                NextId = nextId,
            };
        }
    }
}
