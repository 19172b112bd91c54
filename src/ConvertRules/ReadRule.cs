/*
 * Converts a read stage into one block per step, choosing a UI-reading block by each step's
 * action. ReadStepConverter collects its own private instance methods by reflection and hands them
 * to StepConverter. Each of those methods takes a step and an id, and returns null unless the
 * step's action is one it handles. A read with no steps becomes a to-do result marked Unconverted.
 * Otherwise the step results are returned together, with status Skip.
 */
using BluePrismCnv.Business.BluePrism.Models;
using BluePrismCnv.Business.Sherpa;
using Helpers;
using SherpaCore;
using SherpaCore.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace BluePrismCnv.Business.ConvertRules
{
    internal class ReadRule : NavigateLikeRule<ReadRule>
    {
        protected override RuleConvertResult _convert(XStage xStage, ConvertContext contex)
        {
            _checkIsRuleMatched(xStage);

            var xRead = (XRead)xStage;

            // An empty step list has nothing to map, so the stage is reported as unconverted with
            // a reason instead of yielding an empty group.
            if (xRead.Steps.Count() == 0)
            {
                return ToDoConvertResult.Create(xStage, contex, "Read without steps", ConvertStatusEm.Unconverted);
            }

            var convertResults = convertSteps(xRead, xRead.Steps, new ReadStepConverter(contex), contex);

            return new MultipleConvertResult
            {
                Results = convertResults,
                Status = ConvertStatusEm.Skip,
            };
        }

        class ReadStepConverter : StepConverter
        {
            /// <summary>
            /// The flags pick only private instance methods declared on this class itself, so
            /// inherited helpers and this static field are excluded. Any private instance method
            /// added here joins the list. Because the field is static, the list is computed once
            /// per type.
            /// </summary>
            static readonly IEnumerable<MethodInfo> convertMethods = typeof(ReadStepConverter).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);

            public ReadStepConverter(in ConvertContext contex) : base(convertMethods, contex)
            {
            }

            /// <summary>
            /// GetWindowText maps to a GetUIText block that reads the element's "Text" through the
            /// converted selector.
            /// </summary>
            private DesignerItem GetWindowText(in XReadStep xStep, in Guid id)
            {
                DesignerItem designerItem = null;

                if (xStep.Action.Id == StepActionEm.GetWindowText)
                {
                    string sText = "Text";
                    string selector = convertSelector(xStep);

                    designerItem = DesignerItem.Create(contex.BlocksPalette, "GetUIText", id);
                    designerItem.Content.Properties["Selector"].Value = selector;
                    designerItem.Content.Properties["UITextType"].Value = sText;
                }

                return designerItem;
            }

            /// <summary>
            /// Works like GetWindowText but for web pages. The base selector is rewritten with the
            /// step's cssSelector expression and then its cssIndex expression, in that order, and
            /// the result goes into a GetUITextInternet block.
            /// </summary>
            private DesignerItem WebGetText(in XReadStep xStep, in Guid id)
            {
                DesignerItem designerItem = null;

                if (xStep.Action.Id == StepActionEm.WebGetText)
                {
                    string sText = "Text";
                    string selector = convertSelector(xStep);
                    selector = replaceCssSelector(selector, getParamExpr(xStep, IdentifierTypesEm.cssSelector));
                    selector = replaceIndexSelector(selector, getParamExpr(xStep, IdentifierTypesEm.cssIndex));

                    designerItem = DesignerItem.Create(contex.BlocksPalette, "GetUITextInternet", id);
                    designerItem.Content.Properties["Selector"].Value = selector;
                    designerItem.Content.Properties["UITextType"].Value = sText;
                }

                return designerItem;
            }

            /// <summary>
            /// IsConnected becomes an ElementExists check on the converted selector; no other
            /// properties are set.
            /// </summary>
            private DesignerItem IsConnected(in XReadStep xStep, in Guid id)
            {
                DesignerItem designerItem = null;

                if (xStep.Action.Id == StepActionEm.IsConnected)
                {
                    string selector = convertSelector(xStep);

                    designerItem = DesignerItem.Create(contex.BlocksPalette, "ElementExists", id);
                    designerItem.Content.Properties["Selector"].Value = selector;
                }

                return designerItem;
            }

            /// <summary>
            /// ReadBitmap becomes a MakeScreenshot of the selected element. FileName is always
            /// Screenshot.png, so every such step gets the same file name.
            /// </summary>
            private DesignerItem ReadBitmap(in XReadStep xStep, in Guid id)
            {
                DesignerItem designerItem = null;

                if (xStep.Action.Id == StepActionEm.ReadBitmap)
                {
                    string selector = convertSelector(xStep);

                    designerItem = DesignerItem.Create(contex.BlocksPalette, "MakeScreenshot", id);
                    designerItem.Content.Properties["Selector"].Value = selector;
                    designerItem.Content.Properties["FileName"].Value = "Screenshot.png";
                }

                return designerItem;
            }

            private DesignerItem ReadTextOcr(in XReadStep xStep, in Guid id)
            {
                DesignerItem designerItem = null;

                if (xStep.Action.Id == StepActionEm.ReadTextOcr)
                {
                    string selector = convertSelector(xStep);

                    designerItem = DesignerItem.Create(contex.BlocksPalette, "GetOCRTextControl", id);
                    designerItem.Content.Properties["Selector"].Value = selector;

                    // The TextLanguage parameter is lowercased, so "ENG" gives "eng". "rus" is
                    // passed as the fallback value.
                    setByParam(designerItem.Content.Properties["OCRTextLanguages"], xStep, ParameterNamesEm.TextLanguage, x => x?.ToLower(), "rus");
                }

                return designerItem;
            }

            /// <summary>
            /// Four actions share one block: AAGetName, AAGetValue, GetField and UIAGetValue all
            /// become GetUIText. Only AAGetName changes the text type, from "Text" to "Name".
            /// </summary>
            private DesignerItem UIAGetValue(in XReadStep xStep, in Guid id)
            {
                DesignerItem designerItem = null;

                if (xStep.Action.Id == StepActionEm.AAGetName
                    || xStep.Action.Id == StepActionEm.AAGetValue
                    || xStep.Action.Id == StepActionEm.GetField 
                    || xStep.Action.Id == StepActionEm.UIAGetValue)
                {
                    string sText = "Text";
                    if (xStep.Action.Id == StepActionEm.AAGetName)
                        sText = "Name";

                    string selector = convertSelector(xStep);

                    designerItem = DesignerItem.Create(contex.BlocksPalette, "GetUIText", id);
                    designerItem.Content.Properties["Selector"].Value = selector;
                    designerItem.Content.Properties["UITextType"].Value = sText;
                }

                return designerItem;
            }

            private DesignerItem WebGetTableItem(in XReadStep xStep, in Guid id)
            {
                DesignerItem designerItem = null;


                if (xStep.Action.Id == StepActionEm.WebGetTableItem)
                {
                    string sText = "Text";
                    string selector = convertSelector(xStep);
                    // Row and column come from the step's Drow and Column parameters, with "1"
                    // passed as the fallback for each. Both are converted as expressions in the
                    // context of the stage that owns the step.
                    string rowExpr = IExConverters.convertExpression(getParam(xStep, ParameterNamesEm.Drow, "1"), contex, xStep.StageOwner);
                    string colExpr = IExConverters.convertExpression(getParam(xStep, ParameterNamesEm.Column, "1"), contex, xStep.StageOwner);

                    // replaceTableSelector takes the column first and the row second, the reverse
                    // of the order in which they are read above.
                    selector = replaceTableSelector(selector, colExpr, rowExpr);

                    designerItem = DesignerItem.Create(contex.BlocksPalette, "GetUITextInternet", id);
                    designerItem.Content.Properties["Selector"].Value = selector;
                    designerItem.Content.Properties["UITextType"].Value = sText;

                    setByParam(designerItem.Content.Properties["OCRTextLanguages"], xStep, ParameterNamesEm.TextLanguage, x => x?.ToLower(), "rus");
                }

                return designerItem;
            }

            /// <summary>
            /// WebGetPageUrl becomes GetUrlTabInternet, with no selector or any other property set.
            /// </summary>
            private DesignerItem WebGetPageUrl(in XReadStep xStep, in Guid id)
            {
                DesignerItem designerItem = null;

                if (xStep.Action.Id == StepActionEm.WebGetPageUrl)
                {
                    designerItem = DesignerItem.Create(contex.BlocksPalette, "GetUrlTabInternet", id);
                }

                return designerItem;
            }

            private DesignerItem WebGetIsVisible(in XReadStep xStep, in Guid id)
            {
                DesignerItem designerItem = null;

                // WebGetIsVisible is mapped to an existence check, ElementExistsInternet, on the
                // converted selector.
                if (xStep.Action.Id == StepActionEm.WebGetIsVisible)
                {
                    string selector = convertSelector(xStep);

                    designerItem = DesignerItem.Create(contex.BlocksPalette, "ElementExistsInternet", id);
                    designerItem.Content.Properties["Selector"].Value = selector;
                }

                return designerItem;
            }
        }
    }
}
