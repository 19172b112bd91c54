/*
 * Turns a try-catch entrance stage into a TryCatchContainer keyed by the stage id. The result
 * keeps two links from the stage, both within the stage's subsheet: NextId for the following stage
 * and ErrorId for the error branch.
 */
using BluePrismCnv.Business.BluePrism.Models;
using BluePrismCnv.Business.Sherpa;
using SherpaCore;
using SherpaCore.Models;

namespace BluePrismCnv.Business.ConvertRules
{
    internal class TryCatchEntranceRule : Rule<TryCatchEntranceRule>
    {
        protected override RuleConvertResult _convert(XStage xStage, ConvertContext contex)
        {
            _checkIsRuleMatched(xStage);

            var xTryCatchEntrance = (XTryCatchEntrance)xStage;

            var container = DesignerItem.Create(contex.BlocksPalette, "TryCatchContainer", xStage.Stageid);

            var result = new TryCatchEntranceConvertResult()
            {
                HeadItem = container,
                ErrorId = xTryCatchEntrance.ErrorId,
                SubsheetId = xStage.Subsheet.SubsheetId,
                NextId = xStage.NextId,
            };

            _setDisplayName(result, xStage);

           

            return result;
        }
    }
}
