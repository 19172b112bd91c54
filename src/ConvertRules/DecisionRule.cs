/*
 * Converts a decision stage into a single "IfCondition" block. Its Condition comes from the
 * "expression" attribute of the stage's decision child element, and its true and false targets
 * come from the typed stage.
 */
using BluePrismCnv.Business.BluePrism;
using BluePrismCnv.Business.BluePrism.Models;
using Helpers;
using SherpaCore;
using SherpaCore.Models;

namespace BluePrismCnv.Business.ConvertRules
{
    /// <summary>
    /// Правило для конвертации стадии 'Decision' в блок 'If'.
    /// </summary>
    internal class DecisionRule : Rule<DecisionRule>
    {
        protected override RuleConvertResult _convert(XStage xStage, ConvertContext contex)
        {
            // The type is checked before the cast. Any exception raised here is caught by
            // Rule.Convert, which logs it and returns a to-do result instead.
            Should.True(() => xStage is XDecision);
            XDecision xDecision = (XDecision)xStage;

            // The expression is read from the raw XML, while XDecision supplies only the branch
            // targets.
            var decisionElement = xStage.Element.GetChild("decision");
            string expression = decisionElement.GetAttribute("expression");
            var ifBlock = DesignerItem.Create(contex.BlocksPalette, "IfCondition", xStage.Stageid);

            var prConditon = ifBlock.Content.Properties["Condition"];
            IExConverters.setPropertyFromExpression(prConditon, expression, in contex, xStage);

            var ifResult = new IfConvertResult
            {
                HeadItem = ifBlock,
                SubsheetId = xStage.Subsheet.SubsheetId,
                OnTrueId = xDecision.OnTrueId,
                OnFalseId = xDecision.OnFalseId
            };
            _setDisplayName(ifResult, xStage);

            return ifResult;
        }
    }
}
