/*
 * Builds the entry of a page: a Start block keyed by the stage id. In the flow, it can be preceded
 * by blocks that fetch environment variables as text assets and, on the main page of a process, by
 * a container that runs the _Initialise_objects diagram. Each extra block is inserted at the front
 * of a list and points to the block that was first before it, so the chain is built backward from
 * OnSuccessId.
 */
using BluePrismCnv.Business.BluePrism;
using BluePrismCnv.Business.BluePrism.Models;
using BluePrismCnv.Business.Sherpa;
using Helpers;
using Microsoft.CodeAnalysis.CSharp;
using SherpaCore;
using SherpaCore.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BluePrismCnv.Business.ConvertRules
{
    internal class StartRule : StartOrEndRule<StartRule>
    {
        /// <summary>
        /// Used both as the display name and as the quoted DiagramName of the container added on
        /// the main page.
        /// </summary>
        public const string InitialisePageName = "_Initialise_objects";

        protected override RuleConvertResult _convert(XStage xStage, ConvertContext contex)
        {
            _checkIsRuleMatched(xStage);

            var rules = new List<RuleConvertResult>();

            // An environment variable produces a fetch block only when a converted variable in the
            // same subsheet has a matching BpName. Variables without a match are skipped with no
            // log entry.
            if (xStage.Subsheet.Process.Contents is not null)
                foreach (var envVar in xStage.Subsheet.Process.Contents.EnvironmentVariables)
                {
                    Varible? variable = contex.SherpaVaribles.FirstOrDefault(x => x.SubsheetId == xStage.Subsheet.SubsheetId
                                                                               && x.BpName == envVar.Id);

                    if (variable is not null)
                    {
                        var converted = DesignerItem.Create(contex.BlocksPalette, "OrchGetTextAsset");
                        converted.Content.DisplayName = $"Get '{envVar.Id}'";
                        converted.Content.Properties["AssetGuid"].Value = envVar.Id.WrapWithQuotes();
                        converted.Content.Properties["Result"].Value = $"${variable.Name}";


                        // Example: for variables A then B, A is inserted first with next
                        // OnSuccessId. B then goes in front with next A, so the flow runs B, A,
                        // then OnSuccessId.
                        rules.Insert(0, new RuleConvertResult()
                        {
                            HeadItem = converted,
                            SubsheetId = xStage.Subsheet.SubsheetId,
                            NextId = rules.Count == 0 ? xStage.OnSuccessId : rules.First().HeadItem.ID,
                        });
                    }
                }

            // Added only for the main subsheet of a process whose Object is null. It goes in front
            // of the fetches, giving Init, B, A.
            if (xStage.Subsheet.IsMain && xStage.Subsheet.Process.Object is null)
            {
                var converted = DesignerItem.Create(contex.BlocksPalette, "ProcessContainer");
                converted.Content.DisplayName = InitialisePageName;
                converted.Content.Properties["DiagramName"].Value = InitialisePageName.WrapWithQuotes();

                rules.Insert(0, new RuleConvertResult()
                {
                    HeadItem = converted,
                    SubsheetId = xStage.Subsheet.SubsheetId,
                    NextId = rules.Count == 0 ? xStage.OnSuccessId : rules.First().HeadItem.ID,
                });
            }



            DesignerItem designerItem = DesignerItem.Create(contex.BlocksPalette, "Start", xStage.Stageid);

            IEnumerable<string> parametersList = _getParamsToVarsMapList(xStage, true, contex);

            if (parametersList.Count() > 0)
            {
                designerItem.Content.Properties["Expression6"].Value = string.Join(contex.Config.NewLineChar, parametersList);
            }

            var result = new RuleConvertResult
            {
                HeadItem = designerItem,
                SubsheetId = xStage.Subsheet.SubsheetId,
                NextId = rules.Count == 0 ? xStage.OnSuccessId : rules.First().HeadItem.ID,
            };

            _setDisplayName(result, xStage);

            // With no extra blocks, the Start result is returned alone. Otherwise it is appended
            // last, giving a list such as Init, B, A, Start, with Start's NextId pointing to Init.
            if (rules.Count == 0)
                return result;

            rules.Add(result);
            return new MultipleConvertResult
            {
                Results = rules,
            };
        }
    }
}
