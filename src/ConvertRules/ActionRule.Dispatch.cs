/*
 * Turns a source action stage into a designer item. `_convert` tries a fixed chain of
 * object-specific converters and stops at the first that returns a result. If none answers, it
 * falls back to a ProcessContainer block that calls the matching page of a library object. Each
 * specific converter derives from `IBOConverter<T>`, which returns null for actions of other
 * objects and uses reflection to collect the derived type's own non-public methods as candidate
 * converters. Those methods check the action name, build one palette block, fill its properties
 * from the action's input and output parameters, and return null when the action is not theirs.
 */
using Helpers;
using SherpaCore.Models;
using BluePrismCnv.Business.BluePrism;
using BluePrismCnv.Business.BluePrism.Models;
using BluePrismCnv.Business.Sherpa;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace BluePrismCnv.Business.ConvertRules
{
    internal partial class ActionRule : WithArgumentsRule<ActionRule>, IWithConvertResultConverter, IExConverters
    {
        /// <summary>
        /// Comma-separated parameter names held as a single string, so any reader has to split it
        /// on commas.
        /// </summary>
        public const string sendFromRpaBot = "Principal,SendTo,CopyTo,BlindCopyTo,Subject,MessageBody,Attachments";        

        /// <summary>
        /// Looks up the library object, then the page named by the action, and builds a
        /// ProcessContainer item pointing at that page. If either lookup fails, it logs a warning
        /// and marks the result Unconverted, but still returns an item so the flow is not broken.
        /// </summary>
        private RuleConvertResult _convertToProcessContainer(XAction xAction, in ConvertContext contex)
        {
            var item = DesignerItem.Create(contex.BlocksPalette, "ProcessContainer", diagId: xAction.Stageid);
            var status = ConvertStatusEm.Ok;

            // The object name is passed through MakeValidFilename before the lookup, just as the
            // action name is below, so both sides are compared in the same sanitized form.
            LObjectInfo objectInfo = contex.ObjectsLib.SearchObjectByName(FileHelper.MakeValidFilename(xAction.Resource.Object));
            string action = null;
            if (objectInfo != null)
            {
                action = FileHelper.MakeValidFilename(xAction.Resource.Action);
                string pageKey = DuplicatesMappingCreator.GetPageKey(objectInfo.Name, action);
                // If the duplicates map has an entry for this object and page key, the mapped name
                // replaces the sanitized action name before the page check.
                if (contex.PageDuplicatesMapDic.ContainsKey(pageKey))
                    action = contex.PageDuplicatesMapDic[pageKey];
                // An action whose page does not exist on the found object is treated exactly like
                // an unknown object.
                if (!objectInfo.Pages.Any(x => x.Name == action))
                    action = null;
            }

            if (objectInfo == null || action == null)
            {
                // The fallback name uses the raw, unsanitized names joined by a dot; object
                // "Utility - File" with action "Copy" gives "Utility - File.Copy", which is both
                // logged and written into DiagramName.
                action = xAction.Resource.Object + "." + xAction.Resource.Action;
                contex.AddMessageToLogWithHead(MsgLevelEm.Warning, xAction,
                    $"Unknown action: '{action}'.",
                    StageEm.Error);
                item.Content.Properties["DiagramName"].Value = action.WrapWithQuotes();
                item.Content.DisplayName = xAction.Name + Environment.NewLine + "Error: unknown action.";
                status = ConvertStatusEm.Unconverted;
            }
            else
            {
                item.Content.Properties["DiagramName"].Value = action.WrapWithQuotes();
                _setDisplayName(item, xAction, null);
            }

            // A null result from argumentsConvert leaves ProcessArguments at whatever value the
            // palette block was created with.
            string arguments = argumentsConvert(xAction.GetInputs(), xAction.GetOutputs(), xAction, in contex);
            if (arguments != null)
                item.Content.Properties["ProcessArguments"].Value = arguments;

            var result = new RuleConvertResult
            {
                HeadItem = item,
                SubsheetId = xAction.Subsheet.SubsheetId,
                NextId = xAction.NextId,
                Status = status
            };
            // The result's display name is set in both branches, including the unknown-action one
            // whose item text was set just above.
            _setDisplayName(result, xAction, null);
            return result;
        }

        /// <summary>
        /// Runs one converter and passes on its result, or null when the converter did not handle
        /// the action, which lets `_convert` chain the calls with ??. Display names are applied
        /// only to single results, not to a MultipleConvertResult.
        /// </summary>
        private RuleConvertResult _specialConvert(in XAction xAction, in IWithConvertResultConverter.ToConvertResultConverter converter)
        {
            var result = converter.Convert(in xAction);
            if (result != null)
            {
                if (result is not MultipleConvertResult)
                    _setDisplayName(result, xAction, null);
                return result;
            }
            else return null;
        }

        /// <summary>
        /// Order matters: the first non-null result wins, and ?? short-circuits, so later
        /// converters are only constructed when every earlier one has returned null. The
        /// ProcessContainer fallback always returns a result, so the whole chain never yields null.
        /// </summary>
        protected override RuleConvertResult _convert(XStage xStage, ConvertContext contex)
        {
            _checkIsRuleMatched(xStage);
            // The cast comes after `_checkIsRuleMatched`, so every stage reaching this line has
            // passed that check first.
            var xAction = (XAction)xStage;

            return _specialConvert(xAction, new CollectionConverter(contex))
                ?? _specialConvert(xAction, new CalendarsConverter(contex))
                ?? _specialConvert(xAction, new CredentialsActionsConverter(contex))
                ?? _specialConvert(xAction, new WorkQueuesConverter(contex))
                ?? _specialConvert(xAction, new LibEquationConverter(contex))
                ?? _specialConvert(xAction, new LibSeleniumConverter(contex))
                ?? _specialConvert(xAction, new LibEmail_v1Converter(contex))
                ?? _specialConvert(xAction, new LibMail_v1Converter(contex))
                ?? _specialConvert(xAction, new LibMail_v2Converter(contex))
                ?? _specialConvert(xAction, new LibSql_v2Converter(contex))
                ?? _specialConvert(xAction, new LibEqInformation_v1Converter(contex))
                ?? _specialConvert(xAction, new LibEfficiency_v2Converter(contex))
                ?? _convertToProcessContainer(xAction, in contex);
        }

        #region IBOConverter

        /// <summary>
        /// T is the concrete derived converter itself, which lets the static reflection below read
        /// that type's methods rather than the base class's.
        /// </summary>
        private abstract class IBOConverter<T> : IWithConvertResultConverter.ToConvertResultConverter
            where T : IWithConvertResultConverter.ToConvertResultConverter
        {
            private readonly string _objectName;

            public IBOConverter(in string objectName, in ConvertContext contex) :
                base(convertMethods, contex)
            {
                _objectName = objectName;
            }

            /// <summary>
            /// The object name must match exactly, with ordinal, case-sensitive == comparison; any
            /// other object gets null so the dispatch chain moves on.
            /// </summary>
            public override RuleConvertResult Convert(in XAction xAction) =>
                xAction.Resource.Object == _objectName ? base.Convert(xAction) : null;

            /// <summary>
            /// Static per closed generic type, so each derived converter builds its method list
            /// once. DeclaredOnly, Instance and NonPublic restrict it to non-public instance
            /// methods declared on T, which excludes inherited and public members; helpers marked
            /// NonConvertMethod are dropped. OrderBy is stable, so the remaining methods keep the
            /// order GetMethods returned, and ToList materializes the list once.
            /// </summary>
            static readonly IEnumerable<MethodInfo> convertMethods =
                typeof(T).GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance |
                                              BindingFlags.NonPublic)
                .Where(m => m.GetCustomAttribute(typeof(IWithConvertResultConverter.NonConvertMethodAttribute)) == null)
                // The catch-all TODO method answers every action, so it is tried after the others.
                .OrderBy(m => m.Name == "TODO")
                .ToList();
        }

        #endregion

        private partial class CollectionConverter : IBOConverter<CollectionConverter>
        {
            public CollectionConverter(in ConvertContext contex) : base("Blueprism.AutomateProcessCore.clsCollectionActions", contex) { }
            /// <summary>
            /// Writes the collection reference into the given property. The expression is the
            /// parameter's Expression when it is not blank, else its Stage in square brackets, else
            /// its Name. A quoted literal is turned into a bracketed reference: an Expression of
            /// "Orders" in quotes becomes [Orders], the same result as an empty Expression with
            /// Stage "Orders". Single throws unless there is exactly one "Collection Name" input.
            /// </summary>
            [IWithConvertResultConverter.NonConvertMethod]
            private void _setByTable(in Property property, in XAction xAction, in Func<string, string> transformFunc = null)
            {
                XParam collectionNameParam = xAction.GetInputs()
                    .Single(x => x.Name == "Collection Name");
                string collectionNameExp = string.IsNullOrWhiteSpace(collectionNameParam.Expression)
                    ? (string.IsNullOrWhiteSpace(collectionNameParam.Stage)
                        ? collectionNameParam.Name
                        : collectionNameParam.Stage.WrapWithSqureBrackets())
                    : collectionNameParam.Expression;
                if (collectionNameExp.Trim().IsWrapedByQuotes())
                {
                    IExConverters.setPropertyFromExpression(in property,
                        collectionNameExp.Trim().UnwrapQuotes().WrapWithSqureBrackets(),
                        in contex,
                        xAction,
                        in transformFunc);
                }
                else
                {
                    IExConverters.setPropertyFromExpression(in property,
                        collectionNameExp,
                        in contex,
                        xAction,
                        in transformFunc);
                }
            }

            /// <summary>
            /// Like every converter method here, this returns null when the action name differs, so
            /// the next candidate method can try the action.
            /// </summary>
            private RuleConvertResult AddRow(in XAction xAction)
            {
                if (xAction.Resource.Action == "Add Row")
                {
                    var item = DesignerItem.Create(contex.BlocksPalette, "AddRow", diagId: xAction.Stageid);
                    var tableProperty = item.Content.Properties["Table"];

                    // No transform is given, so the Table property receives the table expression
                    // without any appended member access.
                    Func<string, string>? transformFunc = null;
                    _setByTable(tableProperty, in xAction, transformFunc);
                    return createResult(in xAction, in item);
                }
                else return null!;
            }

            private RuleConvertResult RemoveAllRows(in XAction xAction)
            {
                if (xAction.Resource.Action == "Remove All Rows")
                {
                    var item = DesignerItem.Create(contex.BlocksPalette, "InvokeExpression", diagId: xAction.Stageid);
                    var tableProperty = item.Content.Properties["Expression1"];

                    // The transform receives the converted table expression; for a converted table
                    // T, Expression1 becomes T.Rows.Clear().
                    Func<string, string>? transformFunc = table => table + ".Rows.Clear()";
                    _setByTable(tableProperty, in xAction, transformFunc);
                    return createResult(in xAction, in item);
                }
                else return null!;
            }

            private RuleConvertResult RemoveRow(in XAction xAction)
            {
                if (xAction.Resource.Action == "Remove Row")
                {
                    var item = DesignerItem.Create(contex.BlocksPalette, "InvokeExpression", diagId: xAction.Stageid);
                    var tableProperty = item.Content.Properties["Expression1"];

                    // This always removes the row at index 0, the first row of the table.
                    Func<string, string>? transformFunc = table => table + ".Rows.RemoveAt(0)";
                    _setByTable(tableProperty, in xAction, transformFunc);
                    return createResult(in xAction, in item);
                }
                else return null!;
            }

            /// <summary>
            /// Converts the output variable first, then builds an assignment into Expression1. For
            /// example, Stage "Row Count" gives [Row Count], which converts to some V, so a table T
            /// yields "V = T.Rows.Count". Single throws unless there is exactly one "Count" output.
            /// </summary>
            private RuleConvertResult CountRows(in XAction xAction)
            {
                if (xAction.Resource.Action == "Count Rows")
                {
                    var item = DesignerItem.Create(contex.BlocksPalette, "InvokeExpression", diagId: xAction.Stageid);

                    XParam outputParam = xAction.GetOutputs().Single(x => x.Name == "Count");
                    Property targetProperty = item.Content.Properties["Expression1"];
                    // A null or empty stage falls back to the parameter name.
                    string outputExpression = "[" + (string.IsNullOrEmpty(outputParam.Stage) ? outputParam.Name : outputParam.Stage) + "]";
                    string countVarName = IExConverters.convertExpression(outputExpression, in contex, xAction, in targetProperty);

                    Func<string, string>? transformFunc = table => countVarName + " = " + table + ".Rows.Count";
                    _setByTable(targetProperty, in xAction, transformFunc);
                    return createResult(in xAction, in item);
                }
                else return null!;
            }

            private RuleConvertResult CountColumns(in XAction xAction)
            {
                if (xAction.Resource.Action == "Count Columns")
                {
                    var item = DesignerItem.Create(contex.BlocksPalette, "InvokeExpression", diagId: xAction.Stageid);

                    XParam outputParam = xAction.GetOutputs().Single(x => x.Name == "Count");
                    Property targetProperty = item.Content.Properties["Expression1"];
                    // Only a null Stage falls back to the parameter name here, so an empty Stage
                    // produces "[]".
                    string outputExpression = "[" + (outputParam.Stage ?? outputParam.Name) + "]";
                    string countVarName = IExConverters.convertExpression(outputExpression, in contex, xAction, in targetProperty);

                    // This has the same assignment shape as CountRows, except that it reads
                    // Columns.Count.
                    Func<string, string>? transformFunc = table => countVarName + " = " + table + ".Columns.Count";
                    _setByTable(targetProperty, in xAction, transformFunc);
                    return createResult(in xAction, in item);
                }
                else return null!;
            }
        }

        private partial class CalendarsConverter : IBOConverter<CalendarsConverter>
        {
            public CalendarsConverter(in ConvertContext contex) : base("Blueprism.AutomateProcessCore.clsCalendarsActions", contex) { }
            /// <summary>
            /// Always returns the placeholder "$CalendarObj" and logs an Information-level message
            /// naming the parameter and, if present, its expression. For example, an Expression of
            /// "UK" in quotes appends (='"UK"') to the parameter name. Single throws unless there
            /// is exactly one "Calendar Name" parameter.
            /// </summary>
            [IWithConvertResultConverter.NonConvertMethod]
            private string _getCalendarName(in XAction xAction, IEnumerable<XParam>? xParams = null)
            {
                // Callers that have already fetched the inputs pass them in; otherwise the inputs
                // are read here.
                xParams ??= xAction.GetInputs();
                var calendarsNameParam = xParams.Single(x => x.Name == "Calendar Name");
                var wrap = string.IsNullOrWhiteSpace(calendarsNameParam.Expression) ?
                           "" :
                          $" (='{calendarsNameParam.Expression}')";
                contex.AddMessageToLogWithHead(MsgLevelEm.Information, xAction,
                    $"'{calendarsNameParam.Name}'{wrap} parameter was changed to Calendar object. You should manually add obtaining this object from Orchestrator!",
                    StageEm.Error);
                return "$CalendarObj";
            }

            /// <summary>
            /// Returns an IfConvertResult whose true and false branches both lead to NextId, so
            /// flow continues to the same stage whatever the boolean Result holds.
            /// </summary>
            private RuleConvertResult IsWorkingDay(in XAction xAction)
            {
                if (xAction.Resource.Action == "Is Working Day")
                {
                    var item = DesignerItem.Create(contex.BlocksPalette, "IsWorkingDay", diagId: xAction.Stageid);
                    var xActionParams = xAction.GetInputs();

                    item.Content.Properties["Calendar"].Value = _getCalendarName(xAction, xActionParams);
                    _setPropertyByParamName(item.Content.Properties["ThisDate"],
                        in xAction, "Date", xActionParams, null);
                    _setPropertyByParamName(item.Content.Properties["Result"],
                        in xAction,
                        "Is Working Day",
                        xAction.GetOutputs(),
                        null);

                    return new IfConvertResult
                    {
                        HeadItem = item,
                        SubsheetId = xAction.Subsheet.SubsheetId,
                        OnTrueId = xAction.NextId,
                        OnFalseId = xAction.NextId,
                        Status = ConvertStatusEm.Ok
                    };
                }
                else return null!;
            }

            private RuleConvertResult IsWeekend(in XAction xAction)
            {
                // One IsWeekendDay block serves three action names. The output parameter is looked
                // up by the action name itself, so "Is Public Holiday" reads the output named "Is
                // Public Holiday".
                if (xAction.Resource.Action is "Is Weekend" or "Is Public Holiday" or "Is Other Holiday")
                {
                    var item = DesignerItem.Create(contex.BlocksPalette, "IsWeekendDay", diagId: xAction.Stageid);
                    var xActionParams = xAction.GetInputs();

                    item.Content.Properties["Calendar"].Value = _getCalendarName(xAction, xActionParams);
                    _setPropertyByParamName(item.Content.Properties["ThisDate"],
                        in xAction, "Date", xActionParams, null);
                    _setPropertyByParamName(item.Content.Properties["Result"],
                        in xAction, xAction.Resource.Action, xAction.GetOutputs(), null);

                    return new IfConvertResult
                    {
                        HeadItem = item,
                        SubsheetId = xAction.Subsheet.SubsheetId,
                        OnTrueId = xAction.NextId,
                        OnFalseId = xAction.NextId,
                        Status = ConvertStatusEm.Ok
                    };
                }
                else return null!;
            }

            /// <summary>
            /// The source's First Date and Last Date map to DateFrom and DateTo, and the "Days"
            /// output goes to Result.
            /// </summary>
            private RuleConvertResult CountWorkingDaysInRange(in XAction xAction)
            {
                if (xAction.Resource.Action == "Count Working Days In Range")
                {
                    var item = DesignerItem.Create(contex.BlocksPalette, "CalculateWorkingDays", diagId: xAction.Stageid);
                    var xActionParams = xAction.GetInputs();

                    item.Content.Properties["Calendar"].Value = _getCalendarName(xAction, xActionParams);
                    _setPropertyByParamName(item.Content.Properties["DateFrom"],
                        in xAction, "First Date", xActionParams, null);
                    _setPropertyByParamName(item.Content.Properties["DateTo"],
                        in xAction, "Last Date", xActionParams, null);
                    _setPropertyByParamName(item.Content.Properties["Result"],
                        in xAction,
                        "Days",
                        xAction.GetOutputs(),
                        null);

                    return createResult(in xAction, in item);
                }
                else return null!;
            }

            /// <summary>
            /// This uses the same date mapping as CountWorkingDaysInRange, but reads the "Working
            /// Days" output and also sets EnableRange.
            /// </summary>
            private RuleConvertResult GetWorkingDaysInRange(in XAction xAction)
            {
                if (xAction.Resource.Action == "Get Working Days In Range")
                {
                    var item = DesignerItem.Create(contex.BlocksPalette, "GetWorkingDays", diagId: xAction.Stageid);
                    var xActionParams = xAction.GetInputs();

                    item.Content.Properties["Calendar"].Value = _getCalendarName(xAction, xActionParams);
                    _setPropertyByParamName(item.Content.Properties["DateFrom"],
                        in xAction, "First Date", xActionParams, null);
                    _setPropertyByParamName(item.Content.Properties["DateTo"],
                        in xAction, "Last Date", xActionParams, null);
                    _setPropertyByParamName(item.Content.Properties["Result"],
                        in xAction,
                        "Working Days",
                        xAction.GetOutputs(),
                        null);
                    // The flag is written as the literal "$True", in the same $-prefixed form as
                    // the calendar placeholder.
                    item.Content.Properties["EnableRange"].Value = "$True";

                    return createResult(in xAction, in item);
                }
                else return null!;
            }

            /// <summary>
            /// Other holidays are mapped onto the GetWeekendDays block, with the same Calendar,
            /// DateFrom, DateTo and EnableRange settings as the working-days range action.
            /// </summary>
            private RuleConvertResult GetOtherHolidaysInRange(in XAction xAction)
            {
                if (xAction.Resource.Action == "Get Other Holidays In Range")
                {
                    var item = DesignerItem.Create(contex.BlocksPalette, "GetWeekendDays", diagId: xAction.Stageid);
                    var xActionParams = xAction.GetInputs();

                    item.Content.Properties["Calendar"].Value = _getCalendarName(xAction, xActionParams);
                    _setPropertyByParamName(item.Content.Properties["DateFrom"],
                        in xAction, "First Date", xActionParams, null);
                    _setPropertyByParamName(item.Content.Properties["DateTo"],
                        in xAction, "Last Date", xActionParams, null);
                    _setPropertyByParamName(item.Content.Properties["Result"],
                        in xAction,
                        "Other Holidays",
                        xAction.GetOutputs(),
                        null);
                    item.Content.Properties["EnableRange"].Value = "$True";

                    return createResult(in xAction, in item);
                }
                else return null!;
            }

            /// <summary>
            /// This maps onto the NextBusinessDay block: Date becomes DateStart, Days becomes
            /// CountDays, and the "Result Date" output goes to Result.
            /// </summary>
            private RuleConvertResult AddWorkingDays(in XAction xAction)
            {
                if (xAction.Resource.Action == "Add Working Days")
                {
                    var item = DesignerItem.Create(contex.BlocksPalette, "NextBusinessDay", diagId: xAction.Stageid);
                    var xActionParams = xAction.GetInputs();

                    item.Content.Properties["Calendar"].Value = _getCalendarName(xAction, xActionParams);
                    _setPropertyByParamName(item.Content.Properties["DateStart"],
                        in xAction, "Date", xActionParams, null);
                    _setPropertyByParamName(item.Content.Properties["CountDays"],
                        in xAction, "Days", xActionParams, null);
                    _setPropertyByParamName(item.Content.Properties["Result"],
                        in xAction,
                        "Result Date",
                        xAction.GetOutputs(),
                        null);

                    return createResult(in xAction, in item);
                }
                else return null!;
            }
        }
    }
}
