/*
 * Converts Selenium-library actions of a Blue Prism object into designer blocks. Each converter
 * method compares the XAction's Resource.Action with one fixed name and returns null on any other
 * name. On a match it creates a block from contex.BlocksPalette, usually under the stage's own id,
 * and fills the block's properties from the action's inputs and outputs through
 * _setSeleniumPropertyByParamName. It then wraps the block with createResult. The _Click+Wait
 * action also calls GetWaitParams and then WriteResultWithWait, which can add a wait block and
 * return a chain of two results instead of one.
 */
using BluePrismCnv.Business.BluePrism;
using BluePrismCnv.Business.BluePrism.Models;
using BluePrismCnv.Business.Sherpa;
using Helpers;
using Microsoft.SqlServer.Server;
using SherpaCore;
using SherpaCore.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BluePrismCnv.Business.ConvertRules;

internal partial class ActionRule : WithArgumentsRule<ActionRule>, IWithConvertResultConverter, IExConverters
{
    private partial class LibSeleniumConverter : IBOConverter<LibSeleniumConverter>
    {
        /// <summary>
        /// Copies one Blue Prism parameter into one block property. It takes the first parameter
        /// whose Name equals paramName exactly, and returns at once when there is none, so a
        /// missing parameter leaves the property untouched. An input uses its Expression text,
        /// mapped by paramName, and an output binds the property through its Stage. Some branches
        /// write nothing, so callers can point two parameters at one property and let the later one
        /// override only in chosen cases, as Click does with RightClick and JSClick.
        /// </summary>
        [IWithConvertResultConverter.NonConvertMethod]
        private void _setSeleniumPropertyByParamName(in Property property, in XAction xAction, string paramName, in IEnumerable<XParam> xParams)
        {
            var xParam = xParams.FirstOrDefault(x => x.Name == paramName);
            if (xParam is null) return;

            // Only two cases act: an input with a non-blank expression, and an output with a
            // non-blank Stage. Any other direction, or a blank expression or stage, leaves the
            // property as it was.
            switch (xParam.Direction)
            {
                case ParamDirectionEm.In when !String.IsNullOrWhiteSpace(xParam.Expression):
                    {
                        string value = xParam.Expression;
                        // The branch is chosen by the parameter name, not by the property name, so
                        // a given name maps the same way whichever block property receives it.
                        switch (paramName)
                        {
                            case "Accept":
                                // The comparison ignores letter case, so "TRUE" and "True" both
                                // pick the first text. Any other expression, such as a data item
                                // reference, clears the value to empty. The mapped value, the raw
                                // expression and the property name are then passed to
                                // SetWarningSave, which receives the empty value in that case.
                                switch (value.ToLower())
                                {
                                    case "true":
                                        property.Value = "Принять алерт";
                                        break;
                                    case "false":
                                        property.Value = "Отклонить алерт";
                                        break;
                                    default:
                                        property.Value = "";
                                        break;
                                }
                                (property.Value, value, property.Name).SetWarningSave(in xAction, in contex);
                                break;
                            // This follows the same pattern: true gives RightClick, false gives
                            // LeftClick, and any other expression gives an empty value before
                            // SetWarningSave.
                            case "RightClick":
                                switch (value.ToLower())
                                {
                                    case "true":
                                        property.Value = "RightClick";
                                        break;
                                    case "false":
                                        property.Value = "LeftClick";
                                        break;
                                    default:
                                        property.Value = "";
                                        break;
                                }
                                (property.Value, value, property.Name).SetWarningSave(in xAction, in contex);
                                break;
                            // JSClick writes only on "true" and makes no SetWarningSave call. For
                            // "false" or any other text, the property keeps whatever an earlier
                            // call put there.
                            case "JSClick":
                                if (value.ToLower() == "true")
                                    property.Value = "JsClick";
                                break;
                            // This uses the same true/false pattern as Accept, and any other
                            // expression clears the value before SetWarningSave.
                            case "OpenInNewTab":
                                switch (value.ToLower())
                                {
                                    case "true":
                                        property.Value = "В новой вкладке";
                                        break;
                                    case "false":
                                        property.Value = "В текущей вкладке";
                                        break;
                                    default:
                                        property.Value = "";
                                        break;
                                }
                                (property.Value, value, property.Name).SetWarningSave(in xAction, in contex);
                                break;
                            // These four names set a fixed value whatever the expression says. The
                            // expression only has to be non-blank for this branch to be reached.
                            case "OptionValue":
                                property.Value = "Value";
                                break;
                            case "OptionText":
                                property.Value = "Text";
                                break;
                            case "Keys":
                                property.Value = "Ввод клавиш";
                                break;
                            case "Text":
                                property.Value = "Ввод текста";
                                break;
                            // Any other name is handled generically: a literal true or false in
                            // any case becomes "True" or "False", and every other expression goes
                            // to setPropertyFromExpression with the current action. For example,
                            // Maximize = "TRUE" gives "True", while a StartUrl expression goes to
                            // setPropertyFromExpression.
                            default:
                                switch (value.ToLower())
                                {
                                    case "true":
                                        property.Value = "True";
                                        break;
                                    case "false":
                                        property.Value = "False";
                                        break;
                                    default:
                                        IExConverters.setPropertyFromExpression(in property, in value, in contex, xAction);
                                        break;
                                }
                                break;
                        }
                        break;
                    }
                // An output is bound through its Stage name, wrapped by WrapWithSqureBrackets, and
                // then passes through the same setPropertyFromExpression path as an input
                // expression. The ?? "" supplies empty text if the wrapper returns null.
                case ParamDirectionEm.Out when !String.IsNullOrWhiteSpace(xParam.Stage):
                    {
                        IExConverters.setPropertyFromExpression(in property, xParam.Stage.WrapWithSqureBrackets() ?? "", in contex, xAction);
                        break;
                    }
            }
        }

        /// <summary>
        /// Reads the wait settings of a _Click+Wait action from its inputs and decides where the
        /// wait goes. The returned id is the one the action block must be created with, and
        /// beforTrue tells WriteResultWithWait which order to build. The other strings are passed
        /// straight on to WriteResultWithWait.
        /// </summary>
        [IWithConvertResultConverter.NonConvertMethod]
        private (Guid? xAction_Stageid, string in_param_WaitXPath, string in_param_WaitForAppear, string in_param_Timeout, string in_param_XPath, bool in_beforTrue) GetWaitParams(XStage xAction, IEnumerable<XParam> pxParams, Guid xAction_Stageid)
        {
            // A missing WaitXPath or XPath becomes empty text. These two are compared as given
            // later, untrimmed and with no blank check.
            string in_param_WaitXPath = FindParamByParamName("WaitXPath", pxParams)?.Expression ?? "";
            string in_param_XPath = FindParamByParamName("XPath", pxParams)?.Expression ?? "";
            string in_param_WaitForAppear = FindParamByParamName("WaitForAppear", pxParams)?.Expression ?? "true";
            string in_param_WaitBefore = FindParamByParamName("WaitBefore", pxParams)?.Expression ?? "true";
            string in_param_Timeout = FindParamByParamName("Timeout", pxParams)?.Expression ?? "60";

            // The ?? defaults above cover a missing parameter, and these whitespace checks cover
            // one that is present with a blank expression, so both cases end with the same
            // default: "true", "true" and "60".
            if (String.IsNullOrWhiteSpace(in_param_WaitForAppear))
                in_param_WaitForAppear = "true";

            if (String.IsNullOrWhiteSpace(in_param_WaitBefore))
                in_param_WaitBefore = "true";

            if (String.IsNullOrWhiteSpace(in_param_Timeout))
                in_param_Timeout = "60";

            bool beforTrue;
            Guid? xAction_Stageid_result = default;
            // The wait goes before the action only when both XPaths are non-empty, they differ and
            // WaitBefore is "true" in any letter case. In that case the action block gets a fresh
            // Guid so the wait block can take over the stage's own id (see WriteResultWithWait).
            // Otherwise the action keeps the original stage id and beforTrue is false.
            if (in_param_WaitXPath != "" && in_param_XPath != "" && in_param_WaitXPath != in_param_XPath && in_param_WaitBefore.ToLower() == "true")
            {
                // For example, WaitXPath "//a", XPath "//b" and WaitBefore "True" give a fresh id
                // and beforTrue true. If WaitBefore is "false", or both XPaths are "//b", the
                // original stage id is kept.
                xAction_Stageid_result = Guid.NewGuid();
                beforTrue = true;
            }
            else
            {
                xAction_Stageid_result = xAction_Stageid;
                beforTrue = false;
            }
            // WaitForAppear is lowered and trimmed here because WriteResultWithWait compares it
            // with "true" exactly. For example, " True " becomes "true" and selects the appear
            // wait, while any other text selects the disappear wait.
            return (xAction_Stageid_result, in_param_WaitXPath, in_param_WaitForAppear.ToLower().Trim(), in_param_Timeout.Trim(), in_param_XPath, beforTrue);
        }

        /// <summary>
        /// Builds a wait block around an action block and links the two into a chain. It returns
        /// null when no wait applies, and ClickPlusWait then emits the action alone. Otherwise the
        /// wait goes after the action (in_beforTrue false) or before it (in_beforTrue true), and
        /// both results are returned together with status Skip.
        /// </summary>
        [IWithConvertResultConverter.NonConvertMethod]
        private MultipleConvertResult WriteResultWithWait(in XAction xAction, DesignerItem xItem, string in_param_WaitXPath, string in_param_WaitForAppear, string in_param_Timeout, IEnumerable<XParam> pxOutParams, string in_param_XPath, bool in_beforTrue)
        {
            // There is no wait when the action has an XPath but the wait XPath is blank. An empty
            // action XPath with a non-blank wait XPath passes this check and gets an after-wait,
            // because GetWaitParams sets beforTrue only when both XPaths are non-empty.
            if (string.IsNullOrWhiteSpace(in_param_XPath) == false && string.IsNullOrWhiteSpace(in_param_WaitXPath))
                return null;

            // Equal XPaths, including both empty, also produce no wait.
            if (in_param_XPath == in_param_WaitXPath)
                return null;

            Guid? waitNextId = null;
            Guid? actionNextId = null;
            DesignerItem headItem = null;
            string name = "";
            string typeWait = "";
            // WaitSuccess is read from the outputs, and its Stage names the data item that
            // receives the wait's outcome.
            string WaitSuccessValue = FindParamByParamName("WaitSuccess", pxOutParams)?.Stage ?? "Exist";
            // The block name and the property that receives WaitSuccess go together. WaitForAppear
            // "true" picks the block with an Exist property, and any other value picks the one
            // with a Disappear property.
            if (in_param_WaitForAppear == "true")
            {
                name = "MyBlock93f006";
                typeWait = "Exist";
            }
            else
            {
                name = "MyBlockccdd71";
                typeWait = "Disappear";
            }

            // After-wait: the action keeps the stage id and comes first, pointing to the wait
            // block, and the wait leads to the stage's original next step. The wait block is
            // created without an id, and its ID is read back afterwards for the link.
            if (in_beforTrue == false)
            {
                headItem = DesignerItem.Create(contex.BlocksPalette, name, null);
                IExConverters.setPropertyFromExpression(headItem.Content.Properties["Timeout"], in in_param_Timeout, in contex, xAction);
                IExConverters.setPropertyFromExpression(headItem.Content.Properties["XPath"], in in_param_WaitXPath, in contex, xAction);
                // The action block's Timeout is overwritten with "30", replacing the value
                // ClickPlusWait copied from the Timeout input. That input value goes to the wait
                // block instead.
                xItem.Content.Properties["Timeout"].Value = "30";
                // Only the after-wait gets the WaitSuccess stage bound, wrapped in square
                // brackets. The default "Exist" above is used when no stage is given.
                IExConverters.setPropertyFromExpression(headItem.Content.Properties[typeWait], WaitSuccessValue.WrapWithSqureBrackets() ?? "", in contex, xAction);
                waitNextId = xAction.NextId;
                actionNextId = headItem.ID;
            }
            else
            {
                // Before-wait: the wait block takes the stage's own id and leads to the action
                // block. The action block holds the fresh id from GetWaitParams and leads on to
                // the original next step.
                headItem = DesignerItem.Create(contex.BlocksPalette, name, xAction.Stageid);
                IExConverters.setPropertyFromExpression(headItem.Content.Properties["Timeout"], in in_param_Timeout, in contex, xAction);
                IExConverters.setPropertyFromExpression(headItem.Content.Properties["XPath"], in in_param_WaitXPath, in contex, xAction);
                // In this order the action's Timeout becomes "1". Unlike the after-wait, the wait
                // block gets no WaitSuccess binding.
                xItem.Content.Properties["Timeout"].Value = "1";
                waitNextId = xItem.ID;
                actionNextId = xAction.NextId;
            }
            // The first result starts at the wait block and leads to waitNextId. The second
            // result wraps the action block and leads to actionNextId, so the two results together
            // form the chain.
            var waitResult = new RuleConvertResult()
            {
                HeadItem = headItem,
                SubsheetId = xAction.Subsheet.SubsheetId,
                NextId = waitNextId,
            };
            // For example, with WaitXPath "//a", XPath "//b" and WaitBefore "true", the chain is
            // wait (stage id), then action (new id), then next step. With WaitBefore "false" it is
            // action (stage id), then wait, then next step.
            var actionResult = IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, xItem, in actionNextId);
            return new MultipleConvertResult()
            {
                Results = [waitResult, actionResult],
                Status = ConvertStatusEm.Skip
            };
        }

        /// <summary>
        /// This is an exact, case-sensitive name match. It returns null when the name is absent,
        /// and the ?. calls in GetWaitParams and WriteResultWithWait turn that null into their
        /// defaults.
        /// </summary>
        [IWithConvertResultConverter.NonConvertMethod]
        private XParam FindParamByParamName(string paramName, in IEnumerable<XParam> xParams)
        {
            return xParams.FirstOrDefault(x => x.Name == paramName);
        }

        /// <summary>
        /// Handles both "Launch" and "_Launch" with the same browser-start block. Each input fills
        /// the property of the same name, except CredentialsName, which fills Credentials. The
        /// ProcessId output binds ProcessID.
        /// </summary>
        private RuleConvertResult Launch(in XAction xAction)
        {
            if (xAction.Resource.Action == "Launch" || xAction.Resource.Action == "_Launch")
            {
                var xItem = DesignerItem.Create(contex.BlocksPalette, "MyBlock78cf87", xAction.Stageid);
                var inputs = xAction.GetInputs();
                _setSeleniumPropertyByParamName(xItem.Content.Properties["StartUrl"], in xAction, "StartUrl", inputs);
                _setSeleniumPropertyByParamName(xItem.Content.Properties["Maximize"], in xAction, "Maximize", inputs);
                _setSeleniumPropertyByParamName(xItem.Content.Properties["CloseBeforeStart"], in xAction, "CloseBeforeStart", inputs);
                _setSeleniumPropertyByParamName(xItem.Content.Properties["DownloadDirectory"], in xAction, "DownloadDirectory", inputs);
                _setSeleniumPropertyByParamName(xItem.Content.Properties["UserProfilePath"], in xAction, "UserProfilePath", inputs);
                _setSeleniumPropertyByParamName(xItem.Content.Properties["Credentials"], in xAction, "CredentialsName", inputs);
                _setSeleniumPropertyByParamName(xItem.Content.Properties["InstantlyDownloadPDF"], in xAction, "InstantlyDownloadPDF", inputs);
                _setSeleniumPropertyByParamName(xItem.Content.Properties["DisableWebAssembly"], in xAction, "DisableWebAssembly", inputs);
                var outputs = xAction.GetOutputs();
                _setSeleniumPropertyByParamName(xItem.Content.Properties["ProcessID"], in xAction, "ProcessId", outputs);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, xItem, default);
            }
            else return null;
        }

        /// <summary>
        /// Reuses the Launch block but copies only StartUrl, Maximize, Credentials and
        /// CloseBeforeStart. The block's other properties are not set here.
        /// </summary>
        private RuleConvertResult LaunchEdge(in XAction xAction)
        {
            if (xAction.Resource.Action == "LaunchEdge")
            {
                var xItem = DesignerItem.Create(contex.BlocksPalette, "MyBlock78cf87", xAction.Stageid);
                var inputs = xAction.GetInputs();
                _setSeleniumPropertyByParamName(xItem.Content.Properties["StartUrl"], in xAction, "StartUrl", inputs);
                _setSeleniumPropertyByParamName(xItem.Content.Properties["Maximize"], in xAction, "Maximize", inputs);
                _setSeleniumPropertyByParamName(xItem.Content.Properties["Credentials"], in xAction, "CredentialsName", inputs);
                _setSeleniumPropertyByParamName(xItem.Content.Properties["CloseBeforeStart"], in xAction, "CloseBeforeStart", inputs);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, xItem, default);
            }
            else return null;
        }

        /// <summary>
        /// Only the IsRunning output is bound, and the block takes no inputs.
        /// </summary>
        private RuleConvertResult CheckChromeRunning(in XAction xAction)
        {
            if (xAction.Resource.Action == "CheckChromeRunning")
            {
                var block = DesignerItem.Create(contex.BlocksPalette, "MyBlock07b229a69f3c4f418fe874e83faeb89b", xAction.Stageid);
                var outputs = xAction.GetOutputs();
                _setSeleniumPropertyByParamName(block.Content.Properties["IsRunning"], in xAction, "IsRunning", outputs);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, block, default);
            }
            else return null;

        }

        /// <summary>
        /// The block carries no parameters, only the stage id.
        /// </summary>
        private RuleConvertResult ActivateChrome(in XAction xAction)
        {
            if (xAction.Resource.Action == "ActivateChrome")
            {
                var block = DesignerItem.Create(contex.BlocksPalette, "MyBlock9ba0ac", xAction.Stageid);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, block, default);
            }
            else return null;

        }

        private RuleConvertResult Close(in XAction xAction)
        {
            if (xAction.Resource.Action == "Close")
            {
                var block = DesignerItem.Create(contex.BlocksPalette, "MyBlocka10866", xAction.Stageid);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, block, default);
            }
            else return null;
        }

        /// <summary>
        /// Copies Index and Title. Either may be absent, in which case that property is not
        /// touched.
        /// </summary>
        private RuleConvertResult CloseTab(in XAction xAction)
        {
            if (xAction.Resource.Action == "CloseTab")
            {
                var block = DesignerItem.Create(contex.BlocksPalette, "MyBlock9f0b8b", xAction.Stageid);
                var inputs = xAction.GetInputs();
                _setSeleniumPropertyByParamName(block.Content.Properties["Index"], in xAction, "Index", inputs);
                _setSeleniumPropertyByParamName(block.Content.Properties["Title"], in xAction, "Title", inputs);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, block, default);
            }
            else return null;
        }

        private RuleConvertResult SaveDangerousFile(in XAction xAction)
        {
            if (xAction.Resource.Action == "SaveDangerousFile")
            {
                var block = DesignerItem.Create(contex.BlocksPalette, "MyBlock315bf3", xAction.Stageid);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, block, default);
            }
            else return null;
        }

        private RuleConvertResult RefreshPage(in XAction xAction)
        {
            if (xAction.Resource.Action == "RefreshPage")
            {
                var block = DesignerItem.Create(contex.BlocksPalette, "MyBlock0187ff", xAction.Stageid);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, block, default);
            }
            else return null;
        }

        private RuleConvertResult RunJS(in XAction xAction)
        {
            if (xAction.Resource.Action == "RunJS")
            {
                var block = DesignerItem.Create(contex.BlocksPalette, "MyBlockb670ad", xAction.Stageid);
                var inputs = xAction.GetInputs();
                _setSeleniumPropertyByParamName(block.Content.Properties["JS"], in xAction, "JS", inputs);
                _setSeleniumPropertyByParamName(block.Content.Properties["Async"], in xAction, "Async", inputs);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, block, default);
            }
            else return null;
        }

        /// <summary>
        /// Copies Index and Title the same way as CloseTab.
        /// </summary>
        private RuleConvertResult SwitchToTab(in XAction xAction)
        {
            if (xAction.Resource.Action == "SwitchToTab")
            {
                var block = DesignerItem.Create(contex.BlocksPalette, "MyBlock453023", xAction.Stageid);
                var inputs = xAction.GetInputs();
                _setSeleniumPropertyByParamName(block.Content.Properties["Index"], in xAction, "Index", inputs);
                _setSeleniumPropertyByParamName(block.Content.Properties["Title"], in xAction, "Title", inputs);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, block, default);
            }
            else return null;
        }

        /// <summary>
        /// The Accept input fills the Mode property through the Accept mapping. True and false each
        /// give a fixed mode text, and any other expression leaves Mode empty.
        /// </summary>
        private RuleConvertResult Alert(in XAction xAction)
        {
            if (xAction.Resource.Action == "Alert")
            {
                var block = DesignerItem.Create(contex.BlocksPalette, "MyBlockb7a493", xAction.Stageid);
                var inputs = xAction.GetInputs();
                _setSeleniumPropertyByParamName(block.Content.Properties["Mode"], in xAction, "Accept", inputs);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, block, default);
            }
            else return null;
        }

        /// <summary>
        /// Only the XPath input is copied.
        /// </summary>
        private RuleConvertResult ClearElement(in XAction xAction)
        {
            if (xAction.Resource.Action == "ClearElement")
            {
                var block = DesignerItem.Create(contex.BlocksPalette, "MyBlock915946", xAction.Stageid);
                var inputs = xAction.GetInputs();
                _setSeleniumPropertyByParamName(block.Content.Properties["XPath"], in xAction, "XPath", inputs);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, block, default);
            }
            else return null;
        }

        /// <summary>
        /// Click fills Type twice in a set order. RightClick sets RightClick, LeftClick or empty,
        /// and JSClick then writes JsClick only when it is "true". For example, RightClick "true"
        /// with JSClick "true" ends as JsClick, while RightClick "false" with JSClick "false" ends
        /// as LeftClick. Reversing the two calls would let RightClick overwrite JsClick.
        /// </summary>
        private RuleConvertResult Click(in XAction xAction)
        {
            if (xAction.Resource.Action == "Click")
            {
                var block = DesignerItem.Create(contex.BlocksPalette, "MyBlocka5c6b4", xAction.Stageid);
                var inputs = xAction.GetInputs();
                _setSeleniumPropertyByParamName(block.Content.Properties["XPath"], in xAction, "XPath", inputs);
                _setSeleniumPropertyByParamName(block.Content.Properties["Type"], in xAction, "RightClick", inputs);
                _setSeleniumPropertyByParamName(block.Content.Properties["Type"], in xAction, "JSClick", inputs);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, block, default);
            }
            else return null;
        }

        /// <summary>
        /// Uses the same click block as Click, with a wait added. GetWaitParams must run first,
        /// because its returned id decides which id the click block is created with.
        /// </summary>
        private RuleConvertResult ClickPlusWait(in XAction xAction)
        {
            if (xAction.Resource.Action == "_Click+Wait")
            {
                var inputs = xAction.GetInputs();
                var outputs = xAction.GetOutputs();
                var (xAction_Stageid, in_param_WaitXPath, in_param_WaitForAppear, in_param_Timeout, in_param_XPath, in_beforTrue) = GetWaitParams(xAction, inputs, xAction.Stageid);
                var block = DesignerItem.Create(contex.BlocksPalette, "MyBlocka5c6b4", xAction_Stageid);
                _setSeleniumPropertyByParamName(block.Content.Properties["XPath"], in xAction, "XPath", inputs);
                _setSeleniumPropertyByParamName(block.Content.Properties["Type"], in xAction, "RightClick", inputs);
                _setSeleniumPropertyByParamName(block.Content.Properties["Type"], in xAction, "JSClick", inputs);
                // Timeout and WaitSuccess are copied onto the click block here. When
                // WriteResultWithWait builds a chain, it overwrites this Timeout with "30" or "1",
                // and the wait block receives the Timeout input instead.
                _setSeleniumPropertyByParamName(block.Content.Properties["Timeout"], in xAction, "Timeout", inputs);
                _setSeleniumPropertyByParamName(block.Content.Properties["Exist"], in xAction, "WaitSuccess", outputs);
                var result = WriteResultWithWait(in xAction, block, in_param_WaitXPath, in_param_WaitForAppear, in_param_Timeout, outputs, in_param_XPath, in_beforTrue);
                // A null result means no wait applies, so the click block is emitted alone as a
                // single result.
                if (result is null)
                    return IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, block, default);
                else return result;
            }
            else return null;
        }

        /// <summary>
        /// The locator comes from the ElementXPath input, not XPath, and goes into the block's
        /// XPath property. The Count output is bound to Count.
        /// </summary>
        private RuleConvertResult CountElements(in XAction xAction)
        {
            if (xAction.Resource.Action == "CountElements")
            {
                var block = DesignerItem.Create(contex.BlocksPalette, "MyBlockcdc185", xAction.Stageid);
                var inputs = xAction.GetInputs();
                _setSeleniumPropertyByParamName(block.Content.Properties["XPath"], in xAction, "ElementXPath", inputs);
                var outputs = xAction.GetOutputs();
                _setSeleniumPropertyByParamName(block.Content.Properties["Count"], in xAction, "Count", outputs);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, block, default);
            }
            else return null;
        }

        /// <summary>
        /// Uses the click block with Type fixed to DoubleClick. Any RightClick or JSClick input is
        /// not read.
        /// </summary>
        private RuleConvertResult DoubleClick(in XAction xAction)
        {
            if (xAction.Resource.Action == "DoubleClick")
            {
                var block = DesignerItem.Create(contex.BlocksPalette, "MyBlocka5c6b4", xAction.Stageid);
                var inputs = xAction.GetInputs();
                _setSeleniumPropertyByParamName(block.Content.Properties["XPath"], in xAction, "XPath", inputs);
                block.Content.Properties["Type"].Value = "DoubleClick";
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, block, default);
            }
            else return null;
        }
    }
}
