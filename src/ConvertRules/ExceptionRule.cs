/*
 * Converts a Blue Prism Exception stage into a FullAbort block. The message comes from converting
 * the detail attribute of the stage's exception element, and the exception type is always set to
 * Process.
 */
using BluePrismCnv.Business.BluePrism.Models;
using Helpers;
using SherpaCore;
using SherpaCore.Models;

namespace BluePrismCnv.Business.ConvertRules
{
    internal class ExceptionRule : Rule<ExceptionRule>
    {
        protected override RuleConvertResult _convert(XStage xStage, ConvertContext contex)
        {
            _checkIsRuleMatched(xStage);

            var exceptionDetail = xStage.Element.GetChild("exception")
                                                .GetAttribute("detail", true);

            var headItem = DesignerItem.Create(contex.BlocksPalette, "FullAbort", xStage.Stageid);

            // The detail text goes through the expression converter, not in as a literal.
            IExConverters.setPropertyFromExpression(headItem.Content.Properties["ThrowException"], exceptionDetail, contex, xStage);

            headItem.Content.Properties["TypeException"].Value = ExceptionTypeEm.Process.ToString();

            var result = new RuleConvertResult
            {
                HeadItem = headItem,
                SubsheetId = xStage.Subsheet.SubsheetId,
                NextId = xStage.NextId,
            };

            _setDisplayName(result, xStage);

            return result;
        }
    }
}
