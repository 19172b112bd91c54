/*
 * Turns a calculation stage into an "Assign" block. The target named by the stage attribute goes
 * to Variable1 and the expression attribute goes to Expression1, both parsed with
 * setPropertyFromExpression. The result keeps the stage's subsheet id and next id.
 */
using SherpaCore;
using SherpaCore.Models;
using Helpers;
using BluePrismCnv.Business.BluePrism.Models;



namespace BluePrismCnv.Business.ConvertRules
{
    class CalculationRule : Rule<CalculationRule>
    {
        protected override RuleConvertResult _convert(XStage xStage, ConvertContext contex)
        {
            _checkIsRuleMatched(xStage);
            var head = DesignerItem.Create(contex.BlocksPalette, "Assign", xStage.Stageid);
            var calc = xStage.Element.GetChild("calculation");
            var stage = calc.GetAttribute("stage", false);
            // Wraps the target in square brackets only when it is not already wrapped, so it is
            // never double-wrapped before parsing: Total becomes [Total], while [Total] is kept as
            // is.
            stage = stage.IsWrapedBySqureBrackets() ? stage : stage.WrapWithSqureBrackets();
            IExConverters.setPropertyFromExpression(head.Content.Properties["Variable1"], stage, contex, xStage);
            string expression = calc.GetAttribute("expression");
            IExConverters.setPropertyFromExpression(head.Content.Properties["Expression1"], expression, contex, xStage);


            var result = new RuleConvertResult()
            {
                HeadItem = head,
                SubsheetId = xStage.Subsheet.SubsheetId,
                NextId = xStage.NextId

            };
            _setDisplayName(result, xStage);
            return result;
        }

    }
}
