/*
 * Converts a write stage into one SetUIText block per step, using the same reflection-based
 * StepConverter setup as reads. A write with no steps becomes a to-do result marked Unconverted.
 * Otherwise the step results are returned together, with status Skip.
 */
using BluePrismCnv.Business.BluePrism.Models;
using BluePrismCnv.Business.Sherpa;
using SherpaCore;
using SherpaCore.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace BluePrismCnv.Business.ConvertRules
{
    internal class WriteRule : NavigateLikeRule<WriteRule>
    {
        protected override RuleConvertResult _convert(XStage xStage, ConvertContext contex)
        {
            _checkIsRuleMatched(xStage);

            var xWrite = (XWrite)xStage;

            if (xWrite.Steps.Count() == 0)
            {
                return ToDoConvertResult.Create(xStage, contex, "Write without steps", ConvertStatusEm.Unconverted);
            }

            var convertResults = convertSteps(xWrite, xWrite.Steps, new WriteStepConverter(contex), contex);

            return new MultipleConvertResult
            {
                Results = convertResults,
                Status = ConvertStatusEm.Skip,
            };
        }

        class WriteStepConverter : StepConverter
        {
            static readonly IEnumerable<MethodInfo> convertMethods = typeof(WriteStepConverter).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);

            public WriteStepConverter(in ConvertContext contex) : base(convertMethods, contex)
            {
            }

            /// <summary>
            /// WriteAll is the only private instance method here, and it checks no action, so every
            /// step it is called with becomes SetUIText. The step's Expression is copied into
            /// UITextValue as-is, without a convertExpression pass.
            /// </summary>
            private DesignerItem WriteAll(in XWriteStep xStep, in Guid id)
            {
                string selector = convertSelector(xStep);

                DesignerItem designerItem = DesignerItem.Create(contex.BlocksPalette, "SetUIText", id);
                designerItem.Content.Properties["Selector"].Value = selector;
                designerItem.Content.Properties["UITextValue"].Value = xStep.Expression;
                return designerItem;
            }
        }
    }
}
