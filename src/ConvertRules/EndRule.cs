/*
 * Converts a Blue Prism End stage into a ReturnOrStop block carrying the mapped out-parameters. On
 * the main page of a process with no object, a ProcessContainer calling the clean-up page is put
 * in front of it. The container takes the End stage's own id, and the ReturnOrStop gets a fresh id
 * that the container links to. Both are returned together as a MultipleConvertResult.
 */
using BluePrismCnv.Business.BluePrism.Models;
using Helpers;
using SherpaCore;
using SherpaCore.Models;

namespace BluePrismCnv.Business.ConvertRules
{
    /// <summary>
    /// BP <see cref="XStage"/> type 'End'
    /// </summary>
    internal class EndRule : StartOrEndRule<EndRule>
    {
        /// <summary>
        /// Used both as the container's display name and, quoted, as its DiagramName property.
        /// </summary>
        public const string CleanUpPageName = "_Clean_Up_objects";

        protected override RuleConvertResult _convert(XStage xStage, ConvertContext contex)
        {
            _checkIsRuleMatched(xStage);

            var resultList = new List<RuleConvertResult>();

            var endBlockId = xStage.Stageid;

            if (xStage.Subsheet.IsMain && xStage.Subsheet.Process.Object == null)
            {
                var processContainer = DesignerItem.Create(contex.BlocksPalette, "ProcessContainer", xStage.Stageid);

                processContainer.Content.DisplayName = CleanUpPageName;
                processContainer.Content.Properties["DiagramName"].Value = CleanUpPageName.WrapWithQuotes();

                // The stage id stays on the container so that incoming links reach the clean-up
                // call before the return.
                endBlockId = MyGuid.NewGuid();

                resultList.Add(
                               new RuleConvertResult
                               {
                                   HeadItem = processContainer,
                                   SubsheetId = xStage.Subsheet.SubsheetId,
                                   NextId = endBlockId,
                               });
            }

            var headItem = DesignerItem.Create(contex.BlocksPalette, "ReturnOrStop", endBlockId);

            var outParams = _getParamsToVarsMapList(xStage, false, contex);

            // Expression6 is set only when there are mapped out-parameters, joined one per line.
            if (outParams.Count() > 0)
            {
                headItem.Content.Properties["Expression6"].Value = String.Join(Environment.NewLine, outParams);
            }

            var result = new RuleConvertResult
            {
                HeadItem = headItem,
                SubsheetId = xStage.Subsheet.SubsheetId,
                NextId = xStage.OnSuccessId,
            };

            _setDisplayName(result, xStage);

            // Without a clean-up container a single result is returned. Otherwise the return block
            // is appended after the container.
            if (resultList.Count == 0)
            {
                return result;
            }
            else
            {
                resultList.Add(result);
                return new MultipleConvertResult
                {
                    Results = resultList,
                };
            }
        }
    }
}
