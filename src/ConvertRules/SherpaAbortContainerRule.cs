/*
 * Turns a stage into an AbortContainer block that keeps the stage's id and continues to the
 * stage's OnSuccessId. Unlike the other rules here, it sets no SubsheetId on the result.
 */
using BluePrismCnv.Business.BluePrism.Models;
using SherpaCore;
using SherpaCore.Models;

namespace BluePrismCnv.Business.ConvertRules
{
    internal class SherpaAbortContainerRule : Rule<SherpaAbortContainerRule>
    {
        protected override RuleConvertResult _convert(XStage xStage, ConvertContext contex)
        {
            _checkIsRuleMatched(xStage);

            var container = DesignerItem.Create(contex.BlocksPalette, "AbortContainer", xStage.Stageid);

            var result = new RuleConvertResult()
            {
                HeadItem = container,
                NextId = xStage.OnSuccessId,
            };

            _setDisplayName(result, xStage);

            return result;
        }
    }
}
