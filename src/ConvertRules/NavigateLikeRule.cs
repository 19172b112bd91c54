using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Reflection;

using BluePrismCnv.Business.BluePrism.Models;
using BluePrismCnv.Business.Sherpa;
using Helpers;
using SherpaCore;
using SherpaCore.Models;

namespace BluePrismCnv.Business.ConvertRules
{
    /// <summary>
    /// StepConverter has only a protected constructor, so each rule derives its own converter and
    /// passes in the methods to try.
    /// </summary>
    internal abstract class NavigateLikeRule<TRule> : Rule<TRule> where TRule : IStageConvertRule
    {
        #region Private/Protected Methods
        /// <summary>
        /// Returns the results in chain order. For steps A, B and C with no interval, A gets the
        /// stage id and next g1, B gets g1 and next g2, and C gets g2 and next the stage's NextId.
        /// Here g1 and g2 are fresh guids.
        /// </summary>
        protected static List<RuleConvertResult> convertSteps(in XStage xStage, in IEnumerable<XStep> xSteps
          , in StepConverter stepConverter, in ConvertContext contex
          , in string? interval = null)
        {
            var rcrList = new List<RuleConvertResult>();

            // One-based step counter used only in display names.
            var i = 0;

            foreach (var xStep in xSteps)
            {
                i++;
                // Each step after the first reuses the previous result's NextId as its own id.
                // When a Delay block was appended, that is the delay's NextId, so the chain stays
                // unbroken.
                var id = rcrList.Count <= 0
                    ? (xStep == xSteps.First() ? xStage.Stageid : Helpers.MyGuid.NewGuid())
                    : rcrList.Last().NextId!.Value;
                var nextId = xStep == xSteps.Last() ? xStage.NextId : Helpers.MyGuid.NewGuid();

                RuleConvertResult rcr;
                // A block can be produced only when the step's element resolves to an application
                // with type info and the step has an action.
                if (xStep.StepElement?.AppElement?.Application.AppTypeInfo != null && xStep.Action != null)
                {
                    var headItem = stepConverter.Convert(xStep, id);
                    // Null means none of the converter methods accepted the step.
                    if (headItem == null)
                    {
                        var item = SherpaCore.Models.DesignerItem.Create(contex.BlocksPalette, "ToDoBlock", id);
                        item.Content.DisplayName = $"Unknown {xStage.Type}-Step action: {xStep.Action.Id}";
                        rcr = new ToDoConvertResult
                        {
                            HeadItem = item,
                            NextId = nextId,
                        };

                        contex.Statistics.Add(xStep, ConvertStatusEm.Unconverted);
                    }
                    else
                    {
                        rcr = new RuleConvertResult
                        {
                            HeadItem = headItem,
                            SubsheetId = xStage.Subsheet.SubsheetId,
                            NextId = nextId
                        };

                        contex.Statistics.Add(xStep, ConvertStatusEm.Ok);
                    }
                }
                else
                {
                    var item = SherpaCore.Models.DesignerItem.Create(contex.BlocksPalette, "ToDoBlock", id);
                    // The label tells apart three cases: no action, an action whose element exists
                    // but lacks application info, and an action whose element is unknown.
                    item.Content.DisplayName = xStep.Action != null
                        ? (xStep.StepElement?.AppElement != null ? $"{xStage.Type}-Step {xStep.Action.Id} without Application Info" : $"{xStage.Type}-Step {xStep.Action.Id} with unknown element {xStep.ElementId}")
                        : $"{xStage.Type}-Step without action";

                    // A warning is logged only for an unknown element, not for missing application
                    // info or a missing action.
                    if (xStep.StepElement == null)
                    {
                        contex.AddMessageToLogWithHead(MsgLevelEm.Warning, in xStage,
                            $"{xStage.Type}-Step {(xStep.Action == null ? "" : $"{xStep.Action.Id} ")}with unknown element {xStep.ElementId}");
                    }

                    rcr = new ToDoConvertResult()
                    {
                        HeadItem = item,
                        NextId = nextId,
                    };

                    contex.Statistics.Add(xStep, ConvertStatusEm.Unconverted);
                }


                // A blank or whitespace interval adds no delay at all.
                if (string.IsNullOrWhiteSpace(interval))
                {
                    rcrList.Add(rcr);
                }
                else
                {
                    // Blocks that have a DelayAfter property take the interval directly. Other
                    // blocks are followed by a separate Delay block measured in seconds and marked
                    // Skip.
                    if (CsClassesCreater.HasProperty(rcr.HeadItem.Content.InternalName, "DelayAfter"))
                    {
                        rcr.HeadItem.Content.Properties["DelayAfter"].Value = interval!;
                        rcrList.Add(rcr);
                    }
                    else
                    {
                        var delayItem = SherpaCore.Models.DesignerItem.Create(contex.BlocksPalette, "Delay");
                        delayItem.Content.Properties["Time"].Value = interval!;
                        delayItem.Content.Properties["Units"].Value = "Seconds";
                        var delayResult = new RuleConvertResult
                        {
                            HeadItem = delayItem,
                            SubsheetId = xStage.Subsheet.SubsheetId,
                            NextId = rcr.NextId,
                            Status = ConvertStatusEm.Skip
                        };

                        // The with expression copies the record but keeps the same HeadItem
                        // reference. The step now points to the delay, and the delay points to the
                        // step's original next id.
                        rcr = rcr with { NextId = delayItem.ID };
                        rcrList.Add(rcr);
                        rcrList.Add(delayResult);
                    }
                }

                if (rcr is not ToDoConvertResult)
                {
                    rcr.HeadItem.Content.DisplayName
                      = xSteps.Count() == 1 ? xStage.Name : $"{xStage.Name} {i} - {rcr.HeadItem.Content.InternalName}";
                }
            }

            return rcrList;
        }
        #endregion Private/Protected Methods

        #region Private Elements

        /// <summary>
        /// Holds the context and an ordered set of conversion methods. The helpers below read step
        /// arguments and element parameters and edit selector strings for those methods.
        /// </summary>
        protected class StepConverter
        {
            private readonly IEnumerable<MethodInfo> _convertMethods;
            protected readonly ConvertContext contex;

            /// <summary>
            /// Returns the argument value as written, without converting it, or defaultValue when
            /// the action has no argument with that id. xStep.Action must not be null.
            /// </summary>
            protected string getParam(in XStep xStep, ParameterNamesEm parameterName, in string defaultValue = "\"\"")
            {
                return xStep.Action.Arguments.FirstOrDefault(x => x.Id == parameterName)?.Value ?? defaultValue;
            }

            /// <summary>
            /// A missing argument gets defaultValue assigned unconverted. A present one is
            /// converted as an expression in the scope of the step's owning stage, with the
            /// optional transform passed along.
            /// </summary>
            protected void setByParam(in Property property
              , in XStep xStep
              , ParameterNamesEm parameterName
              , in Func<string, string>? transformFunc = null
              , in string defaultValue = "\"\"")
            {
                var parametr = xStep.Action.Arguments.FirstOrDefault(x => x.Id == parameterName)?.Value;
                if (parametr == null)
                {
                    property.Value = defaultValue;
                }
                else
                {
                    IExConverters.setPropertyFromExpression(in property, in parametr, in contex, xStep.StageOwner, in transformFunc);
                }
            }

            /// <summary>
            /// Reads a parameter of the step's element by name. The step must have a StepElement.
            /// </summary>
            protected static string getParamExpr(in XStep xStep, IdentifierTypesEm identifierName, in string defaultValue = "\"\"")
            {
                var parametr = xStep.StepElement!.Parameters.FirstOrDefault(x => x.Name == identifierName);
                return parametr?.Expression ?? defaultValue;
            }

            /// <summary>
            /// Builds the selector from the element's attribute XML and its application's type info
            /// XML. Both StepElement and AppElement must be set.
            /// </summary>
            protected static string convertSelector(in XStep xStep)
            {
                return IExConverters.selectorConverter.Convert(xStep.StepElement!.AppElement!.AttributesXml, xStep.StepElement!.AppElement!.Application.AppTypeInfoXml);
            }

            /// <summary>
            /// Swaps only the text between the first &lt;css&gt; and the following &lt;/css&gt;,
            /// matched case-insensitively, and keeps the tags as written. For example,
            /// "&lt;CSS&gt;a.b&lt;/CSS&gt;" with "div" becomes "&lt;CSS&gt;div&lt;/CSS&gt;". The
            /// selector is returned unchanged if newCSS is empty or either tag is absent.
            /// </summary>
            protected static string replaceCssSelector(string selector, string newCSS)
            {
                if (string.IsNullOrEmpty(newCSS))
                    return selector;

                string selectorLower = selector.ToLower();
                int cssBeginIndex = selectorLower.IndexOf("<css>");
                if (cssBeginIndex < 0)
                    return selector;
                cssBeginIndex += "<css>".Length;

                int cssEndIndex = selectorLower.IndexOf("</css>", cssBeginIndex);
                if (cssEndIndex < 0)
                    return selector;

                selector = selector.Remove(cssBeginIndex, cssEndIndex - cssBeginIndex);
                selector = selector.Insert(cssBeginIndex, newCSS);

                return selector;
            }

            /// <summary>
            /// Needs both a column and a row, and leaves a selector that already has
            /// &lt;tablecol&gt; alone. With column 2 and row 5, every "&lt;/cssselector&gt;"
            /// becomes
            /// "&lt;tablecol&gt;2&lt;/tablecol&gt;&lt;tablerow&gt;5&lt;/tablerow&gt;&lt;/cssselector&gt;".
            /// Without that closing tag nothing changes.
            /// </summary>
            protected static string replaceTableSelector(string selector, string columnnumber, string rownumber)
            {
                if (string.IsNullOrEmpty(columnnumber))
                    return selector;

                if (string.IsNullOrEmpty(rownumber))
                    return selector;

                if (selector.Contains("<tablecol>"))
                    return selector;

                selector = selector.Replace("</cssselector>", $"<tablecol>{columnnumber}</tablecol>" +
                                                              $"<tablerow>{rownumber}</tablerow></cssselector>");
                return selector;
            }

            /// <summary>
            /// Adds "&lt;index&gt;n&lt;/index&gt;" before every "&lt;/cssselector&gt;" unless the
            /// index is empty or the selector already has an &lt;index&gt; tag.
            /// </summary>
            protected static string replaceIndexSelector(string selector, string index)
            {
                if (string.IsNullOrEmpty(index))
                    return selector;

                if (selector.Contains("<index>"))
                    return selector;

                selector = selector.Replace("</cssselector>", "<index>" + index + "</index></cssselector>");
                return selector;
            }

            #region Constructor

            protected StepConverter(in IEnumerable<MethodInfo> convertMethods, in ConvertContext theContex)
            {
                _convertMethods = convertMethods;
                contex = theContex;
            }
            #endregion Constructor

            /// <summary>
            /// Tries each method in enumeration order on this instance with (xStep, id), and the
            /// first non-null block wins. An exception thrown inside a method comes out wrapped in
            /// a TargetInvocationException.
            /// </summary>
            public DesignerItem? Convert(in XStep xStep, in Guid id)
            {
                foreach (var convertMethod in _convertMethods)
                {
                    var designerItem = (DesignerItem?)convertMethod.Invoke(this, new object[] { xStep, id });
                    if (designerItem != null)
                    {
                        return designerItem;
                    }
                }

                return null;
            }
        }
        #endregion Private Elements
    }
}
