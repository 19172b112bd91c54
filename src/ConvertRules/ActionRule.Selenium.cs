/*
 * Translates Blue Prism Selenium-library actions into designer blocks, with one private method per
 * action name. Each method compares xAction.Resource.Action with its own literal and returns null
 * for any other name. On a match it creates a block from contex.BlocksPalette by a fixed palette
 * key, copies the action's named input and output parameters onto block properties through
 * _setSeleniumPropertyByParamName, and returns createResult. The "_...+Wait" variants first call
 * GetWaitParams, build the block with the stage id it returns, and prefer WriteResultWithWait's
 * result. Several actions share one palette key and differ only in which properties they fill.
 */
using SherpaCore.Models;
using BluePrismCnv.Business.BluePrism.Models;

namespace BluePrismCnv.Business.ConvertRules
{
    partial class ActionRule
    {
        private partial class LibSeleniumConverter : IBOConverter<LibSeleniumConverter>
        {
            /// <summary>
            /// Maps the download action's four inputs and one output. The source parameter names
            /// differ from the block's property names, so the pairs below are the whole translation
            /// table for this action.
            /// </summary>
            private RuleConvertResult DownloadFile(in XAction xAction)
            {
                // The == comparison on strings is ordinal and case-sensitive, so "downloadfile" or
                // a name with extra spaces falls through to the null return.
                if (xAction.Resource.Action == "DownloadFile")
                {
                    // The block takes the action's own stage id; only the wait variants in this
                    // file substitute the id returned by GetWaitParams.
                    var block = DesignerItem.Create(
                        contex.BlocksPalette, "MyBlock192af3", xAction.Stageid);
                    // Inputs are read once and the same collection is passed to every input
                    // mapping below; outputs are read separately, just before the output mapping.
                    var inputs = xAction.GetInputs();
                    _setSeleniumPropertyByParamName(block.Content.Properties["XPath"],
                        in xAction, "XPath", inputs);
                    // The casing differs: the source parameter is "Filename" while the block
                    // property is "FileName", and the two strings are looked up on different
                    // sides, so they are not interchangeable.
                    _setSeleniumPropertyByParamName(block.Content.Properties["FileName"],
                        in xAction, "Filename", inputs);
                    // The single source "Timeout" lands in ButtonTimeout, and "LastModifyMinutes"
                    // lands in FileTimeout on the next call, so the block receives two separate
                    // timeouts from two unrelated source parameters.
                    _setSeleniumPropertyByParamName(block.Content.Properties["ButtonTimeout"],
                        in xAction, "Timeout", inputs);
                    _setSeleniumPropertyByParamName(block.Content.Properties["FileTimeout"],
                        in xAction, "LastModifyMinutes", inputs);

                    var outputs = xAction.GetOutputs();
                    _setSeleniumPropertyByParamName(block.Content.Properties["FilePath"],
                        in xAction, "FilePath", outputs);

                    // Every property is filled before the block is handed to createResult, which
                    // takes both the action and the block by readonly reference.
                    return createResult(in xAction, in block);
                }
                else return null;
            }

            /// <summary>
            /// Focus needs only the element locator, so the block gets a single XPath input and no
            /// outputs.
            /// </summary>
            private RuleConvertResult Focus(in XAction xAction)
            {
                if (xAction.Resource.Action == "Focus")
                {
                    var block = DesignerItem.Create(
                        contex.BlocksPalette, "MyBlockb2a762", xAction.Stageid);
                    var inputs = xAction.GetInputs();
                    _setSeleniumPropertyByParamName(block.Content.Properties["XPath"],
                        in xAction, "XPath", inputs);

                    return createResult(in xAction, in block);
                }
                else return null;
            }

            /// <summary>
            /// Reads the text of the current alert; it maps no inputs, only one output.
            /// </summary>
            private RuleConvertResult GetAlertText(in XAction xAction)
            {
                if (xAction.Resource.Action == "GetAlertText")
                {
                    var block = DesignerItem.Create(
                        contex.BlocksPalette, "MyBlockb7a493", xAction.Stageid);
                    // Mode comes from a fixed literal rather than from a parameter, so this block
                    // is put into the alert-text mode whatever the action's inputs are.
                    block.Content.Properties["Mode"].Value = "Получить текст алерта";

                    var outputs = xAction.GetOutputs();
                    // The output parameter is spelled "value" in lowercase here and in the other
                    // getters, whereas SetAttribute reads an input called "Value".
                    _setSeleniumPropertyByParamName(block.Content.Properties["Value"],
                        in xAction, "value", outputs);

                    return createResult(in xAction, in block);
                }
                else return null;
            }

            /// <summary>
            /// Plain attribute read. It shares the palette key "MyBlocke55cbd" with
            /// GetAttributePlusWait and GetCssValue, which fill the same XPath, AttributeName and
            /// Value properties.
            /// </summary>
            private RuleConvertResult GetAttribute(in XAction xAction)
            {
                if (xAction.Resource.Action == "GetAttribute")
                {
                    var block = DesignerItem.Create(
                        contex.BlocksPalette, "MyBlocke55cbd", xAction.Stageid);

                    var inputs = xAction.GetInputs();
                    _setSeleniumPropertyByParamName(block.Content.Properties["XPath"],
                        in xAction, "XPath", inputs);
                    _setSeleniumPropertyByParamName(block.Content.Properties["AttributeName"],
                        in xAction, "Attribute", inputs);

                    var outputs = xAction.GetOutputs();
                    _setSeleniumPropertyByParamName(block.Content.Properties["Value"],
                        in xAction, "value", outputs);

                    return createResult(in xAction, in block);
                }
                else return null;
            }

            private RuleConvertResult GetAttributePlusWait(in XAction xAction)
            {
                // Wait variants carry a leading underscore and a "+Wait" suffix in their action
                // name, so they never match the plain "GetAttribute" check, and the plain name
                // never matches this one.
                if (xAction.Resource.Action == "_GetAttribute+Wait")
                {
                    var inputs = xAction.GetInputs();
                    var outputs = xAction.GetOutputs();
                    // The wait parameters are resolved before the block is built because the
                    // block takes the stage id they return: a fresh one when the wait comes first.
                    var (xAction_Stageid, in_param_WaitXPath, in_param_WaitForAppear, in_param_Timeout, in_param_XPath, in_beforTrue)
                        = GetWaitParams(xAction, inputs, xAction.Stageid);

                    // Same palette key as plain GetAttribute, but created with the stage id from
                    // GetWaitParams instead of xAction.Stageid.
                    var block = DesignerItem.Create(
                        contex.BlocksPalette, "MyBlocke55cbd", xAction_Stageid);
                    _setSeleniumPropertyByParamName(block.Content.Properties["XPath"],
                        in xAction, "XPath", inputs);
                    _setSeleniumPropertyByParamName(block.Content.Properties["AttributeName"],
                        in xAction, "Attribute", inputs);
                    // Unlike the plain version, this variant also copies the "Timeout" input onto
                    // the block's Timeout property.
                    _setSeleniumPropertyByParamName(block.Content.Properties["Timeout"],
                        in xAction, "Timeout", inputs);

                    _setSeleniumPropertyByParamName(block.Content.Properties["Value"],
                        in xAction, "value", outputs);
                    // The "WaitSuccess" output is mapped to Exist; the plain getter has no such
                    // output.
                    _setSeleniumPropertyByParamName(block.Content.Properties["Exist"],
                        in xAction, "WaitSuccess", outputs);

                    // WriteResultWithWait may return null when it has nothing special to write; the
                    // plain result is the fallback in that case.
                    return WriteResultWithWait(xAction, block,
                        in_param_WaitXPath, in_param_WaitForAppear, in_param_Timeout, outputs, in_param_XPath, in_beforTrue)
                        ?? createResult(in xAction, in block);
                }
                else return null;
            }

            /// <summary>
            /// Reads the tab count. "MyBlock71401f" is also used by GetCurrentTabTitle and
            /// GetCurrentUrl, and each of the three fills only its own output property on that
            /// shared block: CountTabs, CurrentTabTitle or CurrentUrl.
            /// </summary>
            private RuleConvertResult GetCountTabs(in XAction xAction)
            {
                if (xAction.Resource.Action == "GetCountTabs")
                {
                    var block = DesignerItem.Create(
                        contex.BlocksPalette, "MyBlock71401f", xAction.Stageid);

                    var outputs = xAction.GetOutputs();
                    _setSeleniumPropertyByParamName(block.Content.Properties["CountTabs"],
                        in xAction, "CountTabs", outputs);

                    return createResult(in xAction, in block);
                }
                else return null;
            }

            /// <summary>
            /// Uses the same block as GetAttribute. The CSS property name goes into AttributeName,
            /// and the CSS flag set below is the only difference from GetAttribute's mapping.
            /// </summary>
            private RuleConvertResult GetCssValue(in XAction xAction)
            {
                if (xAction.Resource.Action == "GetCssValue")
                {
                    var block = DesignerItem.Create(
                        contex.BlocksPalette, "MyBlocke55cbd", xAction.Stageid);
                    var inputs = xAction.GetInputs();
                    _setSeleniumPropertyByParamName(block.Content.Properties["XPath"],
                        in xAction, "XPath", inputs);
                    _setSeleniumPropertyByParamName(block.Content.Properties["AttributeName"],
                        in xAction, "AttributeCSS", inputs);

                    var outputs = xAction.GetOutputs();
                    _setSeleniumPropertyByParamName(block.Content.Properties["Value"],
                        in xAction, "value", outputs);
                    // CSS is written as the string "True", not a bool, after all mappings are
                    // done; plain GetAttribute never sets it.
                    block.Content.Properties["CSS"].Value = "True";

                    return createResult(in xAction, in block);
                }
                else return null;
            }

            private RuleConvertResult GetCurrentTabTitle(in XAction xAction)
            {
                if (xAction.Resource.Action == "GetCurrentTabTitle")
                {
                    var block = DesignerItem.Create(
                        contex.BlocksPalette, "MyBlock71401f", xAction.Stageid);

                    var outputs = xAction.GetOutputs();
                    // The source output is named "Title" but lands in CurrentTabTitle.
                    _setSeleniumPropertyByParamName(block.Content.Properties["CurrentTabTitle"],
                        in xAction, "Title", outputs);

                    return createResult(in xAction, in block);
                }
                else return null;
            }

            private RuleConvertResult GetCurrentUrl(in XAction xAction)
            {
                if (xAction.Resource.Action == "GetCurrentUrl")
                {
                    var block = DesignerItem.Create(
                        contex.BlocksPalette, "MyBlock71401f", xAction.Stageid);

                    var outputs = xAction.GetOutputs();
                    // The source output "Url" maps to CurrentUrl, while GoToUrl reads an input
                    // with the same name "Url".
                    _setSeleniumPropertyByParamName(block.Content.Properties["CurrentUrl"],
                        in xAction, "Url", outputs);

                    return createResult(in xAction, in block);
                }
                else return null;
            }

            /// <summary>
            /// The screenshot takes its target path as an input, not an output: "FilePath" goes
            /// into FinalPictureFilePath.
            /// </summary>
            private RuleConvertResult GetScreenshot(in XAction xAction)
            {
                if (xAction.Resource.Action == "GetScreenshot")
                {
                    var block = DesignerItem.Create(
                        contex.BlocksPalette, "MyBlock2cd6a2", xAction.Stageid);
                    var inputs = xAction.GetInputs();
                    _setSeleniumPropertyByParamName(block.Content.Properties["XPath"],
                        in xAction, "XPath", inputs);
                    _setSeleniumPropertyByParamName(block.Content.Properties["FinalPictureFilePath"],
                        in xAction, "FilePath", inputs);
                    // X, Y, Width and Height are copied one by one, with identical names on both
                    // sides.
                    _setSeleniumPropertyByParamName(block.Content.Properties["X"],
                        in xAction, "X", inputs);
                    _setSeleniumPropertyByParamName(block.Content.Properties["Y"],
                        in xAction, "Y", inputs);
                    _setSeleniumPropertyByParamName(block.Content.Properties["Width"],
                        in xAction, "Width", inputs);
                    _setSeleniumPropertyByParamName(block.Content.Properties["Height"],
                        in xAction, "Height", inputs);

                    return createResult(in xAction, in block);
                }
                else return null;
            }

            /// <summary>
            /// Text read. It shares "MyBlock2c3645" with GetTextPlusWait, which also fills Timeout
            /// and Exist.
            /// </summary>
            private RuleConvertResult GetText(in XAction xAction)
            {
                if (xAction.Resource.Action == "GetText")
                {
                    var block = DesignerItem.Create(
                        contex.BlocksPalette, "MyBlock2c3645", xAction.Stageid);
                    var inputs = xAction.GetInputs();
                    _setSeleniumPropertyByParamName(block.Content.Properties["XPath"],
                        in xAction, "XPath", inputs);

                    var outputs = xAction.GetOutputs();
                    // The lowercase "value" output becomes the block's Text property, not a Value
                    // property as in the other getters.
                    _setSeleniumPropertyByParamName(block.Content.Properties["Text"],
                        in xAction, "value", outputs);

                    return createResult(in xAction, in block);
                }
                else return null;
            }

            /// <summary>
            /// Wait variant of GetText; follows the same order as the other "+Wait" converters:
            /// resolve the wait parameters, build the block, fill inputs, then outputs, then
            /// write the result.
            /// </summary>
            private RuleConvertResult GetTextPlusWait(in XAction xAction)
            {
                if (xAction.Resource.Action == "_GetText+Wait")
                {
                    var inputs = xAction.GetInputs();
                    var outputs = xAction.GetOutputs();
                    // The deconstruction binds by position, not by name, so the order of these six
                    // variables has to follow the order of GetWaitParams' returned tuple.
                    var (xAction_Stageid, in_param_WaitXPath, in_param_WaitForAppear, in_param_Timeout, in_param_XPath, in_beforTrue)
                        = GetWaitParams(xAction, inputs, xAction.Stageid);

                    var block = DesignerItem.Create(
                        contex.BlocksPalette, "MyBlock2c3645", xAction_Stageid);
                    _setSeleniumPropertyByParamName(block.Content.Properties["XPath"],
                        in xAction, "XPath", inputs);
                    // Timeout is copied only in this wait variant; plain GetText leaves the
                    // block's Timeout unset.
                    _setSeleniumPropertyByParamName(block.Content.Properties["Timeout"],
                        in xAction, "Timeout", inputs);

                    _setSeleniumPropertyByParamName(block.Content.Properties["Text"],
                        in xAction, "value", outputs);
                    _setSeleniumPropertyByParamName(block.Content.Properties["Exist"],
                        in xAction, "WaitSuccess", outputs);

                    return WriteResultWithWait(xAction, block,
                        in_param_WaitXPath, in_param_WaitForAppear, in_param_Timeout, outputs, in_param_XPath, in_beforTrue)
                        ?? createResult(in xAction, in block);
                }
                else return null;
            }

            /// <summary>
            /// GetValue uses its own key "MyBlock7bf1b5", separate from GetText's block, although
            /// both read a single lowercase "value" output.
            /// </summary>
            private RuleConvertResult GetValue(in XAction xAction)
            {
                if (xAction.Resource.Action == "GetValue")
                {
                    var block = DesignerItem.Create(
                        contex.BlocksPalette, "MyBlock7bf1b5", xAction.Stageid);
                    var inputs = xAction.GetInputs();
                    _setSeleniumPropertyByParamName(block.Content.Properties["XPath"],
                        in xAction, "XPath", inputs);

                    var outputs = xAction.GetOutputs();
                    _setSeleniumPropertyByParamName(block.Content.Properties["Value"],
                        in xAction, "value", outputs);

                    return createResult(in xAction, in block);
                }
                else return null;
            }

            /// <summary>
            /// Navigation has no outputs; all three mappings are inputs.
            /// </summary>
            private RuleConvertResult GoToUrl(in XAction xAction)
            {
                if (xAction.Resource.Action == "GoToUrl")
                {
                    var block = DesignerItem.Create(
                        contex.BlocksPalette, "MyBlockad61ba", xAction.Stageid);

                    var inputs = xAction.GetInputs();
                    _setSeleniumPropertyByParamName(block.Content.Properties["Url"],
                        in xAction, "Url", inputs);
                    // "CredentialsName" fills Credentials and "OpenInNewTab" fills OpenIn, so the
                    // block property names are shorter than the source ones.
                    _setSeleniumPropertyByParamName(block.Content.Properties["Credentials"],
                        in xAction, "CredentialsName", inputs);
                    _setSeleniumPropertyByParamName(block.Content.Properties["OpenIn"],
                        in xAction, "OpenInNewTab", inputs);

                    return createResult(in xAction, in block);
                }
                else return null;
            }

            /// <summary>
            /// Two source inputs, OptionValue and OptionText, both target the same SelectBy
            /// property.
            /// </summary>
            private RuleConvertResult SelectOption(in XAction xAction)
            {
                if (xAction.Resource.Action == "SelectOption")
                {
                    var block = DesignerItem.Create(
                        contex.BlocksPalette, "MyBlock21469e", xAction.Stageid);

                    var inputs = xAction.GetInputs();
                    _setSeleniumPropertyByParamName(block.Content.Properties["XPath"],
                        in xAction, "XPath", inputs);
                    // These two calls both write to SelectBy and run in this order, so the
                    // OptionText call is the last of the pair to touch SelectBy before
                    // _twoParamOptionalWithText runs.
                    _setSeleniumPropertyByParamName(block.Content.Properties["SelectBy"],
                        in xAction, "OptionValue", inputs);
                    _setSeleniumPropertyByParamName(block.Content.Properties["SelectBy"],
                        in xAction, "OptionText", inputs);

                    // _twoParamOptionalWithText receives SelectBy and Value together with both
                    // parameter names and the labels "Value" and "Text". The labels pair by
                    // position with "OptionValue" and "OptionText".
                    _twoParamOptionalWithText(block.Content.Properties["SelectBy"], block.Content.Properties["Value"],
                        in xAction, "OptionValue", "OptionText", "Value", "Text", inputs);

                    return createResult(in xAction, in block);
                }
                else return null;
            }

            /// <summary>
            /// Same mapping sequence as SelectOption, with the wait parameters resolved first and
            /// Timeout and Exist added after the selection mapping.
            /// </summary>
            private RuleConvertResult SelectOptionPlusWait(in XAction xAction)
            {
                if (xAction.Resource.Action == "_SelectOption+Wait")
                {
                    var inputs = xAction.GetInputs();
                    var outputs = xAction.GetOutputs();
                    var (xAction_Stageid, in_param_WaitXPath, in_param_WaitForAppear, in_param_Timeout, in_param_XPath, in_beforTrue)
                        = GetWaitParams(xAction, inputs, xAction.Stageid);

                    // Created with the stage id from GetWaitParams, like every other wait variant
                    // in this file.
                    var block = DesignerItem.Create(
                        contex.BlocksPalette, "MyBlock21469e", xAction_Stageid);

                    _setSeleniumPropertyByParamName(block.Content.Properties["XPath"],
                        in xAction, "XPath", inputs);
                    _setSeleniumPropertyByParamName(block.Content.Properties["SelectBy"],
                        in xAction, "OptionValue", inputs);
                    _setSeleniumPropertyByParamName(block.Content.Properties["SelectBy"],
                        in xAction, "OptionText", inputs);

                    _twoParamOptionalWithText(block.Content.Properties["SelectBy"], block.Content.Properties["Value"],
                        in xAction, "OptionValue", "OptionText", "Value", "Text", inputs);

                    _setSeleniumPropertyByParamName(block.Content.Properties["Timeout"],
                        in xAction, "Timeout", inputs);
                    _setSeleniumPropertyByParamName(block.Content.Properties["Exist"],
                        in xAction, "WaitSuccess", outputs);

                    return WriteResultWithWait(xAction, block,
                        in_param_WaitXPath, in_param_WaitForAppear, in_param_Timeout, outputs, in_param_XPath, in_beforTrue)
                        ?? createResult(in xAction, in block);
                }
                else return null;
            }

            /// <summary>
            /// SendKeys follows the SelectOption pattern. "Keys" and "Text" both target the Action
            /// property, and then _twoParamOptionalWithText receives Action and Value with two
            /// labels.
            /// </summary>
            private RuleConvertResult SendKeys(in XAction xAction)
            {
                if (xAction.Resource.Action == "SendKeys")
                {
                    var block = DesignerItem.Create(
                        contex.BlocksPalette, "MyBlock55eaf1", xAction.Stageid);

                    var inputs = xAction.GetInputs();
                    _setSeleniumPropertyByParamName(block.Content.Properties["XPath"],
                        in xAction, "XPath", inputs);
                    _setSeleniumPropertyByParamName(block.Content.Properties["Action"],
                        in xAction, "Keys", inputs);
                    _setSeleniumPropertyByParamName(block.Content.Properties["Action"],
                        in xAction, "Text", inputs);

                    // The labels "Ввод клавиш" and "Ввод текста" pair by position with "Keys" and
                    // "Text". They are literal values and are kept in the form shown.
                    _twoParamOptionalWithText(block.Content.Properties["Action"], block.Content.Properties["Value"],
                        in xAction, "Keys", "Text", "Ввод клавиш", "Ввод текста", inputs);

                    return createResult(in xAction, in block);
                }
                else return null;
            }

            /// <summary>
            /// Wait variant of SendKeys. Beyond the shared mapping, it also copies Timeout and
            /// ClearElement and maps WaitSuccess to Exist.
            /// </summary>
            private RuleConvertResult SendKeysPlusWait(in XAction xAction)
            {
                if (xAction.Resource.Action == "_SendKeys+Wait")
                {
                    var inputs = xAction.GetInputs();
                    var outputs = xAction.GetOutputs();

                    var (xAction_Stageid, in_param_WaitXPath, in_param_WaitForAppear, in_param_Timeout, in_param_XPath, in_beforTrue)
                        = GetWaitParams(xAction, inputs, xAction.Stageid);

                    var block = DesignerItem.Create(
                        contex.BlocksPalette, "MyBlock55eaf1", xAction_Stageid);

                    _setSeleniumPropertyByParamName(block.Content.Properties["XPath"],
                        in xAction, "XPath", inputs);
                    _setSeleniumPropertyByParamName(block.Content.Properties["Action"],
                        in xAction, "Keys", inputs);
                    _setSeleniumPropertyByParamName(block.Content.Properties["Action"],
                        in xAction, "Text", inputs);

                    _twoParamOptionalWithText(block.Content.Properties["Action"], block.Content.Properties["Value"],
                        in xAction, "Keys", "Text", "Ввод клавиш", "Ввод текста", inputs);

                    _setSeleniumPropertyByParamName(block.Content.Properties["Timeout"],
                        in xAction, "Timeout", inputs);
                    // ClearElement is copied only here; plain SendKeys never sets it.
                    _setSeleniumPropertyByParamName(block.Content.Properties["ClearElement"],
                        in xAction, "ClearElement", inputs);
                    _setSeleniumPropertyByParamName(block.Content.Properties["Exist"],
                        in xAction, "WaitSuccess", outputs);

                    return WriteResultWithWait(xAction, block,
                        in_param_WaitXPath, in_param_WaitForAppear, in_param_Timeout, outputs, in_param_XPath, in_beforTrue)
                        ?? createResult(in xAction, in block);
                }
                else return null;
            }

            /// <summary>
            /// Writes an attribute, so unlike GetAttribute every mapping here is an input and the
            /// action has no output.
            /// </summary>
            private RuleConvertResult SetAttribute(in XAction xAction)
            {
                if (xAction.Resource.Action == "SetAttribute")
                {
                    var block = DesignerItem.Create(
                        contex.BlocksPalette, "MyBlock74e1fc", xAction.Stageid);
                    var inputs = xAction.GetInputs();
                    _setSeleniumPropertyByParamName(block.Content.Properties["XPath"],
                        in xAction, "XPath", inputs);
                    _setSeleniumPropertyByParamName(block.Content.Properties["AttributeName"],
                        in xAction, "AttributeName", inputs);
                    // Here "Value" with a capital V is an input holding the new attribute value,
                    // distinct from the lowercase "value" outputs of the getters.
                    _setSeleniumPropertyByParamName(block.Content.Properties["Value"],
                        in xAction, "Value", inputs);

                    return createResult(in xAction, in block);
                }
                else return null;
            }
        }
    }
}
