/*
 * Converts a Navigate stage into target designer items, one item per supported step. _convert
 * turns a stage with no steps into an unconverted to-do. Otherwise it turns the stage's optional
 * interval attribute into a delay expression, then hands the steps, that delay and a
 * NavigateStepConverter to the inherited convertSteps. The nested converter has one private
 * instance method per family of step actions. Each method returns null unless the step's action id
 * is one it handles; when it matches, it creates a block from the context's palette and fills the
 * block's properties from the step's selector and arguments.
 */
using BluePrismCnv.Business.BluePrism.Models;
using BluePrismCnv.Business.Sherpa;
using Microsoft.CSharp;
using SherpaCore.Models;
using System.Reflection;
using System.Text.RegularExpressions;
using static Helpers.StringExtentions;
using static Helpers.XmlHelper;

namespace BluePrismCnv.Business.ConvertRules
{
    /// <summary>
    /// Rule for Navigate stages. The step-by-step conversion comes from the NavigateLikeRule base;
    /// this class only prepares the inputs and supplies the step converter.
    /// </summary>
    internal class NavigateRule : NavigateLikeRule<NavigateRule>
    {

        protected override RuleConvertResult _convert(XStage xStage, ConvertContext contex)
        {
            // Runs first so that the cast below is only reached for a stage this rule matched.
            _checkIsRuleMatched(xStage);
            var navigete = (XNavigate)xStage;
           
            List<RuleConvertResult> converteds ;
            string? delay;
            // A Navigate stage with zero steps has nothing to translate, so it becomes a to-do
            // with status Unconverted rather than an empty list.
            if (navigete.Steps.Count() == 0)
            {
                var comment = "Navigate without steps";
                var status = ConvertStatusEm.Unconverted;
                return ToDoConvertResult.Create(xStage, contex, comment, status);
            }
            // The interval attribute may be absent or empty. allowEmptyValue lets the read return
            // without treating that as a fault.
            delay = GetAttribute(navigete.Element, "interval", allowEmptyValue: true);
            // A blank interval becomes null, meaning no delay is passed on. Any other text is
            // converted as an expression in the context of this stage, so a source expression such
            // as "2" or a data item reference is translated rather than copied.
            delay = String.IsNullOrWhiteSpace(delay)? null: IExConverters.convertExpression(delay, contex, navigete);
            // A new step converter is built for each stage, and it shares the same context as the
            // stage conversion.
            converteds = convertSteps(navigete, navigete.Steps, new NavigateStepConverter(in contex), contex,delay);
            // The per-step results travel in Results. The wrapper itself is marked Skip rather
            // than Ok.
            return new MultipleConvertResult() { Results = converteds, Status = ConvertStatusEm.Skip };
           
        }

        /// <summary>
        /// Maps single Navigate steps to palette blocks. The private methods below are not called
        /// by name; they are collected through reflection and passed to the base converter.
        /// </summary>
        class NavigateStepConverter : StepConverter
        {
            /// <summary>
            /// Picks up every non-public instance method declared directly on this class, including
            /// internal ones. The static convertBPKeysToSherpaKeys is excluded by
            /// BindingFlags.Instance. Any new private instance method added here also joins this
            /// list.
            /// </summary>
            private static readonly IEnumerable<MethodInfo> convertMethods = typeof(NavigateStepConverter).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            /// <summary>
            /// Matches a single braced key name. For "{ENTER}", the group key is "ENTER".
            /// </summary>
            private static readonly Regex keysRegex = new Regex(@"{(?<key>\w+)}", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            /// <summary>
            /// Matches an angle-bracketed combination whose group spans the braced key and any
            /// trailing word characters. For "&lt;{CTRL}c&gt;", the group key is "CTRL}c".
            /// </summary>
            private static readonly Regex combinationKeysRegex = new Regex(@"<{(?<key>\w+}\w*)>", RegexOptions.Compiled | RegexOptions.IgnoreCase);

            /// <summary>
            /// The method list is static and shared, while the context is specific to each
            /// instance.
            /// </summary>
            public NavigateStepConverter(in ConvertContext contex) : base(convertMethods, contex)
            {

            }

            //相应的业务建议使用鼠标点击。
            private DesignerItem? MouseClick(in XStep xStep, in Guid id)
            {
                // Stays null when the action is not a click-like action, which signals that this
                // method does not handle the step.
                DesignerItem? designerItem = null;


                // Covers click, press and select actions across the accessibility, UI Automation,
                // HTML, web, region and window variants. All of them map to one click block.
                if (xStep.Action.Id is
                   StepActionEm.AAClickCentre
                   or StepActionEm.AAMouseClick
                   or StepActionEm.ClickWindow
                   or StepActionEm.ClickWindowCentre
                   or StepActionEm.HtmlClickCentre
                   or StepActionEm.MouseClick
                   or StepActionEm.MouseClickCentre
                   or StepActionEm.MouseDoubleClickCentre
                   or StepActionEm.RegionMouseClick
                   or StepActionEm.RegionMouseClickCentre
                   or StepActionEm.RegionParentClickCentre
                   or StepActionEm.Press
                   or StepActionEm.UIAButtonPress
                   or StepActionEm.UIAMenuItemPress 
                   or StepActionEm.UIAClickCentre
                   or StepActionEm.WebClick
                   or StepActionEm.WebDoubleClick
                   or StepActionEm.WebSelect)
                {

                    // The selector is built before the block is chosen. The block choice and the
                    // offsets below then read IExConverters.selectorConverter.
                    string selector = convertSelector(xStep);

                    // Picks the Internet variant of the palette entry when the shared
                    // selectorConverter reports IsInternet. Otherwise it picks the plain
                    // MouseClick entry.
                    string blockName = contex.BlocksPalette.Items.Where(x => x.Key == (IExConverters.selectorConverter.IsInternet ? "MouseClickInternet" : "MouseClick")).FirstOrDefault().Value.Id;
                    designerItem = DesignerItem.Create(contex.BlocksPalette, blockName, id);

                    designerItem.Content.Properties["Selector"].Value = selector;

                    // Only the two double-click actions produce "DoubleClick". Every other listed
                    // action, including Press and WebSelect, becomes "Click".
                    designerItem.Content.Properties["Action"].Value =
                       xStep.Action.Id == StepActionEm.MouseDoubleClickCentre
                                || xStep.Action.Id == StepActionEm.WebDoubleClick
                       ? "DoubleClick"
                       : "Click";


                    // Offsets are first copied from the selector converter's properties, when it
                    // has them.
                    if (IExConverters.selectorConverter.Properties.ContainsKey("OffsetX"))
                        designerItem.Content.Properties["OffsetX"].Value = IExConverters.selectorConverter.Properties["OffsetX"];
                    if (IExConverters.selectorConverter.Properties.ContainsKey("OffsetY"))
                        designerItem.Content.Properties["OffsetY"].Value = IExConverters.selectorConverter.Properties["OffsetY"];

                    // A step's targx argument overrides the selector's offset, unless it is "0".
                    // For example, if the selector gives OffsetX "5" and targx is "0", the result
                    // stays "5"; if targx is "12", the result becomes "12".
                    var OffsetX = xStep.Action.Arguments.FirstOrDefault(x => x.Id == ParameterNamesEm.targx);
                    if (OffsetX is not null && OffsetX.Value != "0")
                        designerItem.Content.Properties["OffsetX"].Value = OffsetX.Value;

                    var OffsetY = xStep.Action.Arguments.FirstOrDefault(x => x.Id == ParameterNamesEm.targy);
                    if (OffsetY is not null && OffsetY.Value != "0")
                        designerItem.Content.Properties["OffsetY"].Value = OffsetY.Value;


                }

                return designerItem;
            }

            //键盘
            private DesignerItem? SendKeys(in XStep xStep, in Guid id)
            {
                // Null signals that the step is not a send-keys action.
                DesignerItem? designerItem = null;

                // All five send-keys variants go to the same PressKeys block.
                if (xStep.Action.Id is
                    StepActionEm.AASendKeys or
                    StepActionEm.SendKeyEvents or
                    StepActionEm.SendKeys
                    or StepActionEm.UIASendKeys
                    or StepActionEm.WebSendKeys)
                {
                    string selector = convertSelector(xStep);

                    // Uses the same Internet or non-Internet choice as the click blocks.
                    string blockName = contex.BlocksPalette.Items.Where(x => x.Key == (IExConverters.selectorConverter.IsInternet ? "PressKeysInternet" : "PressKeys")).FirstOrDefault().Value.Id;
                    designerItem = DesignerItem.Create(contex.BlocksPalette, blockName, id);

                    designerItem.Content.Properties["Selector"].Value = selector;

                    // Only a key text wrapped in quotes, that is, a literal, is rewritten into
                    // target key notation. Unquoted text is taken to be an expression and passes
                    // through unchanged.
                    setByParam(designerItem.Content.Properties["KeysValue"], xStep,
                        ParameterNamesEm.keys,
                        newtext => newtext.IsWrapedByQuotes() ? convertBPKeysToSherpaKeys(newtext) : newtext,
                        defaultValue: "\"\"");

                    // The interval is multiplied by 1000 and cast to int. For example, "0.5"
                    // becomes "[int](0.5*1000)". A blank interval yields null.
                    setByParam(designerItem.Content.Properties["InteractiveDelay"], xStep,
                        ParameterNamesEm.interval,
                        interval => string.IsNullOrWhiteSpace(interval) ? null : $"[int]({interval}*1000)",
                        defaultValue: "\"\"");
                }
                return designerItem;
            }





            private DesignerItem? ActivateApp(in XStep xStep, in Guid id)
            {
                // Null signals that the step is not ActivateApp.
                DesignerItem? designerItem = null;

                if (xStep.Action.Id is
                    StepActionEm.ActivateApp)
                {


                    string selector = convertSelector(xStep);

                    // ActivateApp maps to a GetWindowState block that carries only the selector.
                    string blockName = contex.BlocksPalette.Items.Where(x => x.Key == ("GetWindowState")).FirstOrDefault().Value.Id;
                    designerItem = DesignerItem.Create(contex.BlocksPalette, blockName, id);

                    designerItem.Content.Properties["Selector"].Value = selector;

                }
                return designerItem;
            }
            //关闭窗口
            private DesignerItem? CloseWindow(in XStep xStep, in Guid id)
            {
                // Null signals that the step is neither CloseWindow nor Terminate.
                DesignerItem? designerItem = null;
                if (xStep.Action.Id is
                    StepActionEm.CloseWindow
                    or StepActionEm.Terminate)
                {
                    //关闭

                    string selector = convertSelector(xStep);

                    // Close, maximise and restore share the SetWindowState block; they differ only
                    // in NewState.
                    string blockName = contex.BlocksPalette.Items.Where(x => x.Key == ("SetWindowState")).FirstOrDefault().Value.Id;
                    designerItem = DesignerItem.Create(contex.BlocksPalette, blockName, id);

                    designerItem.Content.Properties["Selector"].Value = selector;
                    // Terminate is handled as a window close.
                    designerItem.Content.Properties["NewState"].Value = "Close";
                }
                return designerItem;
            }
            //设置窗口
            private DesignerItem? MaximiseWindow(in XStep xStep, in Guid id)
            {
                // Null signals that the step is not MaximiseWindow.
                DesignerItem? designerItem = null;
                if (xStep.Action.Id is
                    StepActionEm.MaximiseWindow)
                {

                    string selector = convertSelector(xStep);

                    string blockName = contex.BlocksPalette.Items.Where(x => x.Key == ("SetWindowState")).FirstOrDefault().Value.Id;
                    designerItem = DesignerItem.Create(contex.BlocksPalette, blockName, id);

                    designerItem.Content.Properties["Selector"].Value = selector;
                    // "Maximized" is the NewState value expected by the SetWindowState block.
                    designerItem.Content.Properties["NewState"].Value = "Maximized";
                }
                return designerItem;
            }


            private DesignerItem? RestoreWindow(in XStep xStep, in Guid id)
            {
                // Null signals that the step is not RestoreWindow.
                DesignerItem? designerItem = null;
                if (xStep.Action.Id is
                    StepActionEm.RestoreWindow)
                {
                    //设置
                    string selector = convertSelector(xStep);
                    string blockName = contex.BlocksPalette.Items.Where(x => x.Key == ("SetWindowState")).FirstOrDefault().Value.Id;
                    designerItem = DesignerItem.Create(contex.BlocksPalette, blockName, id);

                    designerItem.Content.Properties["Selector"].Value = selector;
                    // A restore sets the window to "Normal".
                    designerItem.Content.Properties["NewState"].Value = "Normal";

                }
                return designerItem;
            }

            //  启动程序 
            private DesignerItem? Launch(in XStep xStep, in Guid id)
            {
                // Null signals that the step is not Launch.
                DesignerItem? designerItem = null;
                if (xStep.Action.Id is
                    StepActionEm.Launch)
                {


                    // Launch needs no selector. It only starts a process from the step's
                    // arguments.
                    string blockName = contex.BlocksPalette.Items.Where(x => x.Key == ("StartProcess")).FirstOrDefault().Value.Id;
                    designerItem = DesignerItem.Create(contex.BlocksPalette, blockName, id);


                    // The app, params and workingDir arguments map to FilePath, ArgumentList and
                    // WorkingDirectory. An empty quoted string is passed as defaultValue for each.
                    setByParam(designerItem.Content.Properties["FilePath"], xStep,
                        ParameterNamesEm.app,
                        defaultValue: "\"\"");
                    setByParam(designerItem.Content.Properties["ArgumentList"], xStep,
                        ParameterNamesEm.@params,
                        defaultValue: "\"\"");
                    setByParam(designerItem.Content.Properties["WorkingDirectory"], xStep,
                        ParameterNamesEm.workingDir,
                        defaultValue: "\"\"");
                }
                return designerItem;
            }

            //连接
            private DesignerItem? AttachApplication(in XStep xStep, in Guid id)
            {
                // Null signals that the step is not AttachApplication.
                DesignerItem? designerItem = null;

                if (xStep.Action.Id is
                    StepActionEm.AttachApplication)
                {

                    string selector = convertSelector(xStep);

                    // The block gets the selector and also the title and process arguments. The
                    // attach target can therefore be described by window name or by process.
                    string blockName = contex.BlocksPalette.Items.Where(x => x.Key == ("AttachApplication")).FirstOrDefault().Value.Id;
                    designerItem = DesignerItem.Create(contex.BlocksPalette, blockName, id);

                    designerItem.Content.Properties["Selector"].Value = selector;

                    setByParam(designerItem.Content.Properties["WindowName"], xStep,
                        ParameterNamesEm.title,
                        defaultValue: "\"\"");
                    setByParam(designerItem.Content.Properties["Process"], xStep,
                        ParameterNamesEm.process,
                        defaultValue: "\"\"");

                }
                return designerItem;
            }

            //断开
            private DesignerItem? DetachApplication(in XStep xStep, in Guid id)
            {
                // Null signals that the step is not DetachApplication.
                DesignerItem? designerItem = null;
                if (xStep.Action.Id is
                    StepActionEm.DetachApplication)
                {
                    /*No info*/

                    string blockName = contex.BlocksPalette.Items.Where(x => x.Key == ("Delay")).FirstOrDefault().Value.Id;
                    // DetachApplication has no counterpart here, so it becomes a Delay block.
                    designerItem = DesignerItem.Create(contex.BlocksPalette, blockName, id);

                    // Time is fixed at "1".
                    designerItem.Content.Properties["Time"].Value = 1.ToString();

                }
                return designerItem;
            }

            //存在
            private DesignerItem? Verify(in XStep xStep, in Guid id)
            {
                // Null signals that the step is not Verify.
                DesignerItem? designerItem = null;
                if (xStep.Action.Id is
                    StepActionEm.Verify)
                {


                    string selector = convertSelector(xStep);
                    // Verify becomes an element-exists check, in the Internet or the plain
                    // variant.
                    string blockName = contex.BlocksPalette.Items.Where(x => x.Key == (IExConverters.selectorConverter.IsInternet ?
                        "ElementExistsInternet" : "ElementExists")).FirstOrDefault().Value.Id;
                    designerItem = DesignerItem.Create(contex.BlocksPalette, blockName, id);

                    designerItem.Content.Properties["Selector"].Value = selector;

                }
                return designerItem;
            }
            //启动浏览器
            private DesignerItem? HtmlNavigate(in XStep xStep, in Guid id)
            {
                // Null signals that the step is not HtmlNavigate.
                DesignerItem? designerItem = null;
                if (xStep.Action.Id is
                    StepActionEm.HtmlNavigate)
                {

                    // HtmlNavigate opens a browser at the url argument. No selector is used.
                    string blockName = contex.BlocksPalette.Items.Where(x => x.Key == ("LaunchBrowser")).FirstOrDefault().Value.Id;
                    designerItem = DesignerItem.Create(contex.BlocksPalette, blockName, id);

                    setByParam(designerItem.Content.Properties["URL"], xStep,
                        ParameterNamesEm.url,
                        defaultValue: "\"\"");
                }

                return designerItem;
            }
            //移动鼠标

            private DesignerItem? SetMainframeCursorPos(in XStep xStep, in Guid id)
            {
                // Null signals that the step is not SetMainframeCursorPos.
                DesignerItem? designerItem = null;
                if (xStep.Action.Id is
                    StepActionEm.SetMainframeCursorPos)
                {

                    // Maps the mainframe cursor move to the terminal cursor block. PosX and PosY
                    // come from posx and posy, with default "0".
                    string blockName = contex.BlocksPalette.Items.Where(x => x.Key == ("TerminalMoveCursor")).FirstOrDefault().Value.Id;
                    designerItem = DesignerItem.Create(contex.BlocksPalette, blockName, id);



                    setByParam(designerItem.Content.Properties["PosX"], xStep,
                        ParameterNamesEm.posx,
                        defaultValue: "0");

                    setByParam(designerItem.Content.Properties["PosY"], xStep,
                        ParameterNamesEm.posy,
                        defaultValue: "0");




                }
                return designerItem;
            }
            //下拉 
            private DesignerItem? SelectItem(in XStep xStep, in Guid id)
            {
                // Null signals that the step is not SelectItem.
                DesignerItem? designerItem = null;

                if (xStep.Action.Id is
                    StepActionEm.SelectItem)
                {
                    string selector = convertSelector(xStep);

                    // The option block has an Internet variant chosen the same way as for clicks.
                    string blockName = contex.BlocksPalette.Items.Where(x => x.Key == (IExConverters.selectorConverter.IsInternet ?
                        "SelectOptionInternet" : "SelectOption")).FirstOrDefault().Value.Id;
                    designerItem = DesignerItem.Create(contex.BlocksPalette, blockName, id);

                    designerItem.Content.Properties["Selector"].Value = selector;
                    // The newtext argument fills UITextValue only when it is present and
                    // non-empty.
                    var uITextValue = xStep.Action.Arguments.FirstOrDefault(x => x.Id == ParameterNamesEm.newtext);
                    if (uITextValue is not null && uITextValue.Value != "")
                        designerItem.Content.Properties["UITextValue"].Value = uITextValue.Value;


                    // The position argument writes the same UITextValue property. When both
                    // arguments are present, the position value, written second, is the one that
                    // remains.
                    var uIIndexValue = xStep.Action.Arguments.FirstOrDefault(x => x.Id == ParameterNamesEm.position);
                    if (uIIndexValue is not null && uIIndexValue.Value != "")
                        designerItem.Content.Properties["UITextValue"].Value = uIIndexValue.Value;

                }
                return designerItem;
            }
            //执行脚本 

            private DesignerItem? WebInjectJavascript(in XStep xStep, in Guid id)
            {
                // Null signals that the step is neither web injection action.
                DesignerItem? designerItem = null;

                // Both injection actions become a RunJavaScript block whose code comes from the js
                // argument.
                if (xStep.Action.Id is
                    StepActionEm.WebInjectForClick or StepActionEm.WebInjectForSelection)
                {

                    string blockName = contex.BlocksPalette.Items.Where(x => x.Key == ("RunJavaScript")).FirstOrDefault().Value.Id;
                    designerItem = DesignerItem.Create(contex.BlocksPalette, blockName, id);

                    setByParam(designerItem.Content.Properties["JavaScriptCode"], xStep,
                        ParameterNamesEm.js,
                        defaultValue: "\"\"");
                }
                return designerItem;
            }

            // focus 如果是这个动作鼠标不会真正的点击。一般我的建议是使用鼠标点击。 
            private DesignerItem? UIAFocus(in XStep xStep, in Guid id)
            {
               //高亮
                DesignerItem? designerItem = null;
                // Focus actions become a highlight block, which does not click the element.
                if (xStep.Action.Id is
                    StepActionEm.AAFocus or
                    StepActionEm.UIAFocus)
                {
                    string selector = convertSelector(xStep);


                    string blockName = contex.BlocksPalette.Items.Where(x => x.Key == ("HighlightElement")).FirstOrDefault().Value.Id;
                    designerItem = DesignerItem.Create(contex.BlocksPalette, blockName, id);

                    designerItem.Content.Properties["Selector"].Value = selector;
                }

                return designerItem;
            }
            //屏幕坐标系
            private DesignerItem? MoveWindow(in XStep xStep, in Guid id)
            {
                // Null signals that the step is not MoveWindow.
                DesignerItem? designerItem = null;
                if (xStep.Action.Id is
                    StepActionEm.MoveWindow)
                {

                    string selector = convertSelector(xStep);

                    string blockName = contex.BlocksPalette.Items.Where(x => x.Key == ("SetWindowPosition")).FirstOrDefault().Value.Id;
                    designerItem = DesignerItem.Create(contex.BlocksPalette, blockName, id);

                    designerItem.Content.Properties["Selector"].Value = selector;

                    // The screenX and screenY arguments become PositionX and PositionY, with
                    // default "0".
                    setByParam(designerItem.Content.Properties["PositionX"], xStep,
                        ParameterNamesEm.screenX,
                        defaultValue: "0");

                    setByParam(designerItem.Content.Properties["PositionY"], xStep,
                        ParameterNamesEm.screenY,
                        defaultValue: "0");


                }
                return designerItem;
            }


            /// <summary>
            /// Rewrites a quoted key literal into target key notation. There is a special case for
            /// a single Ctrl chord, then the braced keys are rewritten; text with neither pattern
            /// is returned as is.
            /// </summary>
            internal static string convertBPKeysToSherpaKeys(in string bpKeysText)
            {
                // Handles a quoted caret chord of exactly four characters. For example, "\"^c\""
                // has '^' at index 1 and 'c' at index 2, so it becomes "[CTRL][c]", wrapped back
                // in quotes.
                if (bpKeysText.Length == 4 && bpKeysText[1] == '^')
                {

                    return $"[CTRL][{bpKeysText[2]}]".WrapWithQuotes();
                }
                // The combination pattern is rewritten before the single-key pattern. The
                // combination pattern's group holds a closing brace.
                if (keysRegex.IsMatch(bpKeysText) || combinationKeysRegex.IsMatch(bpKeysText))
                {
                    return
                        bpKeysText
                            .ReplaceWithGroup(combinationKeysRegex, "key", g =>
                            {
                                // A group such as "CTRL}c" is split on '}', and each part is
                                // bracketed, which yields "<[CTRL][c]>". A group without '}' is
                                // bracketed whole inside angle brackets.
                                if (g.Contains('}'))
                                {
                                    // RemoveEmptyEntries drops the empty piece left when a group
                                    // ends with '}'.
                                    string keys = string.Join("", g.Split('}', StringSplitOptions.RemoveEmptyEntries).Select(x => $"[{x}]"));
                                    return $"<{keys}>";
                                }

                                else return $"<[{g}]>";


                            })
                            .ReplaceWithGroup(keysRegex, "key", g => g == "DEL" ? "[DELETE]" : $"[{g}]")
                            .Replace("<[", "[+")
                            .Replace(">[", "[-");
                }
                // Neither pattern is present, for example "\"abc\"". The text is returned
                // unchanged.
                return bpKeysText;

            }
        }
        }
}
