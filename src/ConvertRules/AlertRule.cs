/*
 * Turns an alert stage into a "Log" block. The Value property is parsed from the expression
 * attribute of the stage's alert child element. The block is returned with the stage's subsheet id
 * and next stage id so it keeps its place in the flow, and the display name is set on the finished
 * result.
 */
using SherpaCore;
using SherpaCore.Models;
using Helpers;
using BluePrismCnv.Business.BluePrism.Models;


namespace BluePrismCnv.Business.ConvertRules
{
    class AlertRule : Rule<AlertRule>
    {
        protected override RuleConvertResult _convert(XStage xStage, ConvertContext contex)
        {
            _checkIsRuleMatched(xStage);
            var head = DesignerItem.Create(contex.BlocksPalette, "Log", xStage.Stageid);
            var element = xStage.Element.GetChild("alert");
            var expression = element.GetAttribute("expression");
            IExConverters.setPropertyFromExpression(head.Content.Properties["Value"], expression, contex, xStage);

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
