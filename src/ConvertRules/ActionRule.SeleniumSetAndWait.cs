using System;
using Helpers;
using SherpaCore;
using SherpaCore.Models;
using XAction = BluePrismCnv.Business.BluePrism.Models.XAction;
using XParam = BluePrismCnv.Business.BluePrism.Models.XParam;
using XStage = BluePrismCnv.Business.BluePrism.Models.XStage;

namespace BluePrismCnv.Business.ConvertRules;

internal partial class ActionRule : WithArgumentsRule<ActionRule>, IWithConvertResultConverter, IExConverters
{
    private partial class LibSeleniumConverter : IBOConverter<LibSeleniumConverter>
    {
        /// <summary>
        /// Handles only "_SetAttribute+Wait" and returns null for any other action. It builds the
        /// set-attribute block with XPath, attribute name, value and timeout, then tries to attach
        /// the wait through WriteResultWithWait.
        /// </summary>
        private RuleConvertResult SetAttributePlusWait(in XAction xAction)
        {
            if (xAction.Resource.Action == "_SetAttribute+Wait")
            {
                var inputs = xAction.GetInputs();
                var outputs = xAction.GetOutputs();
                // The tuple is unpacked before the block is built, which takes the stage id it
                // returns; the rest is passed on to WriteResultWithWait.
                var (xAction_Stageid, in_param_WaitXPath, in_param_WaitForAppear, in_param_Timeout, in_param_XPath, in_beforTrue) =
                    GetWaitParams(xAction, inputs, xAction.Stageid);
                var head = DesignerItem.Create(contex.BlocksPalette, "MyBlock74e1fc",
                    xAction_Stageid);
                _setSeleniumPropertyByParamName(head.Content.Properties["XPath"], xAction, "XPath", inputs);
                _setSeleniumPropertyByParamName(head.Content.Properties["AttributeName"], xAction, "AttributeName", inputs);
                _setSeleniumPropertyByParamName(head.Content.Properties["Value"], xAction, "Value", inputs);
                _setSeleniumPropertyByParamName(head.Content.Properties["Timeout"], xAction, "Timeout", inputs);
                // Exist is filled from the WaitSuccess entry of the output list, not from the
                // inputs, so the block reports the wait outcome under the action's output name.
                _setSeleniumPropertyByParamName(head.Content.Properties["Exist"], xAction, "WaitSuccess", outputs);
                // WriteResultWithWait may return null; the plain result below is the fallback and
                // uses the same head block.
                RuleConvertResult result = WriteResultWithWait(xAction, head, in_param_WaitXPath, in_param_WaitForAppear, in_param_Timeout, outputs, in_param_XPath, in_beforTrue);
                result ??= 
                    IWithConvertResultConverter.ToConvertResultConverter.createResult(xAction, head);
                return result;
            }
            else return null;
        }

        /// <summary>
        /// Plain SetValue with no wait step: the block id comes straight from xAction.Stageid, only
        /// XPath and the value are mapped, and any other action name returns null.
        /// </summary>
        private RuleConvertResult SetValue(in XAction xAction)
        {
            if (xAction.Resource.Action == "SetValue")
            {
                var head = DesignerItem.Create(contex.BlocksPalette, "MyBlockc3497e", xAction.Stageid);
                var inputs = xAction.GetInputs();
                _setSeleniumPropertyByParamName(head.Content.Properties["XPath"], xAction, "XPath", inputs);
                // The input is looked up under the lower-case name "value" while the block
                // property is "Value"; SetValuePlusWait uses the same pair.
                _setSeleniumPropertyByParamName(head.Content.Properties["Value"], xAction, "value", inputs);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(xAction, head);
            }
            else return null;
        }

        /// <summary>
        /// Uses the same block name as SetValue, adding Timeout and the WaitSuccess output, with
        /// the wait attached through WriteResultWithWait.
        /// </summary>
        private RuleConvertResult SetValuePlusWait(in XAction xAction)
        {
            if (xAction.Resource.Action == "_SetValue+Wait")
            {
                var inputs = xAction.GetInputs();
                var outputs = xAction.GetOutputs();
                var (xAction_Stageid, in_param_WaitXPath, in_param_WaitForAppear, in_param_Timeout, in_param_XPath, in_beforTrue) =
                    GetWaitParams(xAction, inputs, xAction.Stageid);
                // This block is created after GetWaitParams has run, so it is built from the
                // same action data.
                var head = DesignerItem.Create(contex.BlocksPalette, "MyBlockc3497e",
                    xAction_Stageid);
                _setSeleniumPropertyByParamName(head.Content.Properties["XPath"], xAction, "XPath", inputs);
                _setSeleniumPropertyByParamName(head.Content.Properties["Value"], xAction, "value", inputs);
                _setSeleniumPropertyByParamName(head.Content.Properties["Timeout"], xAction, "Timeout", inputs);
                _setSeleniumPropertyByParamName(head.Content.Properties["Exist"], xAction, "WaitSuccess", outputs);
                RuleConvertResult result = WriteResultWithWait(xAction, head, in_param_WaitXPath, in_param_WaitForAppear, in_param_Timeout, outputs, in_param_XPath, in_beforTrue);
                // As in SetAttributePlusWait, a null from WriteResultWithWait leaves the
                // single-block result built from the same head.
                result ??= 
                    IWithConvertResultConverter.ToConvertResultConverter.createResult(xAction, head);
                return result;
            }
            else return null;
        }

        /// <summary>
        /// Only the XPath input is mapped, so that XPath alone identifies the frame to switch to.
        /// </summary>
        private RuleConvertResult SwitchToFrame(in XAction xAction)
        {
            if (xAction.Resource.Action == "SwitchToFrame")
            {
                var head = DesignerItem.Create(contex.BlocksPalette, "MyBlocked3f52", xAction.Stageid);
                var inputs = xAction.GetInputs();
                _setSeleniumPropertyByParamName(head.Content.Properties["XPath"], xAction, "XPath", inputs);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(xAction, head);
            }
            else return null;
        }

        /// <summary>
        /// Same block as SwitchToFrame. If WriteResultWithWait returns null, the plain result is
        /// used instead.
        /// </summary>
        private RuleConvertResult SwitchToFramePlusWait(in XAction xAction)
        {
            if (xAction.Resource.Action == "_SwitchToFrame+Wait")
            {
                var inputs = xAction.GetInputs();
                var outputs = xAction.GetOutputs();
                var (xAction_Stageid, in_param_WaitXPath, in_param_WaitForAppear, in_param_Timeout, in_param_XPath, in_beforTrue) =
                    GetWaitParams(xAction, inputs, xAction.Stageid);
                var head = DesignerItem.Create(contex.BlocksPalette, "MyBlocked3f52",
                    xAction_Stageid);
                _setSeleniumPropertyByParamName(head.Content.Properties["XPath"], xAction, "XPath", inputs);
                // Unlike SwitchToFrame, Timeout and the WaitSuccess output are mapped too, because
                // the wait variant needs them for WriteResultWithWait.
                _setSeleniumPropertyByParamName(head.Content.Properties["Timeout"], xAction, "Timeout", inputs);
                _setSeleniumPropertyByParamName(head.Content.Properties["Exist"], xAction, "WaitSuccess", outputs);
                RuleConvertResult result = WriteResultWithWait(xAction, head, in_param_WaitXPath, in_param_WaitForAppear, in_param_Timeout, outputs, in_param_XPath, in_beforTrue);
                result ??= 
                    IWithConvertResultConverter.ToConvertResultConverter.createResult(xAction, head);
                return result;
            }
            else return null;
        }

        /// <summary>
        /// Handles only "UploadFile". The block's FilePath property is filled from the input named
        /// "Path", not one named "FilePath".
        /// </summary>
        private RuleConvertResult UploadFile(in XAction xAction)
        {
            if (xAction.Resource.Action == "UploadFile")
            {
                var head = DesignerItem.Create(contex.BlocksPalette, "MyBlockcd02fa", xAction.Stageid);
                var inputs = xAction.GetInputs();
                _setSeleniumPropertyByParamName(head.Content.Properties["XPath"], xAction, "XPath", inputs);
                _setSeleniumPropertyByParamName(head.Content.Properties["FilePath"], xAction, "Path", inputs);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(xAction, head);
            }
            else return null;
        }

        /// <summary>
        /// Handles only "WaitForAppear". Timeout is taken from the input named "WaitTime".
        /// SearchInFrame and SwitchToFrame are carried over under the same names, and Exist comes
        /// from the output list, not the inputs.
        /// </summary>
        private RuleConvertResult WaitForAppear(in XAction xAction)
        {
            if (xAction.Resource.Action == "WaitForAppear")
            {
                var head = DesignerItem.Create(contex.BlocksPalette, "MyBlock93f006", xAction.Stageid);
                var inputs = xAction.GetInputs();
                _setSeleniumPropertyByParamName(head.Content.Properties["XPath"], xAction, "XPath", inputs);
                _setSeleniumPropertyByParamName(head.Content.Properties["Timeout"], xAction, "WaitTime", inputs);
                _setSeleniumPropertyByParamName(head.Content.Properties["SearchInFrame"], xAction, "SearchInFrame", inputs);
                _setSeleniumPropertyByParamName(head.Content.Properties["SwitchToFrame"], xAction, "SwitchToFrame", inputs);
                var outputs = xAction.GetOutputs();
                _setSeleniumPropertyByParamName(head.Content.Properties["Exist"], xAction, "Exist", outputs);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(xAction, head);
            }
            else return null;
        }

        /// <summary>
        /// Handles only "WaitForDisappear". Timeout again comes from the "WaitTime" input. The
        /// result flag is read from the outputs.
        /// </summary>
        private RuleConvertResult WaitForDisappear(in XAction xAction)
        {
            if (xAction.Resource.Action == "WaitForDisappear")
            {
                var head = DesignerItem.Create(contex.BlocksPalette, "MyBlockccdd71", 
                    xAction.Stageid);
                var inputs = xAction.GetInputs();
                _setSeleniumPropertyByParamName(head.Content.Properties["XPath"], xAction, "XPath", inputs);
                _setSeleniumPropertyByParamName(head.Content.Properties["Timeout"], xAction, "WaitTime", inputs);
                var outputs = xAction.GetOutputs();
                // The Disappear property is filled from the output looked up under the name
                // "Dissapear" as written here.
                _setSeleniumPropertyByParamName(head.Content.Properties["Disappear"], xAction, "Dissapear", outputs);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(xAction, head);
            }
            else return null;
        }

        /// <summary>
        /// Matches no action name and never returns null. It always logs an error that names the
        /// action and the stage name, then returns a block at the same stage id so the conversion
        /// still yields an item.
        /// </summary>
        private RuleConvertResult TODO(in XAction xAction)
        {
            contex.AddMessageToLogWithHead(MsgLevelEm.Error, xAction,
                $"The action '{xAction.Resource.Action}' block was not found in the LibEquation palette or parametrs is not correct ." +
                $"Created TODO block with name '{xAction.Name}'.");

            var head = DesignerItem.Create(contex.BlocksPalette, "ToDoBlock", xAction.Stageid);

            return IWithConvertResultConverter.ToConvertResultConverter.createResult(xAction, head);
        }
    }
}
