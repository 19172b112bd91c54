namespace BluePrismCnv.Business.ConvertRules
{
    using BluePrismCnv.Business.BluePrism.Models;

    using Helpers;

    using SherpaCore.Models;

    using System;
    using System.Linq;
    using System.CodeDom.Compiler;

    using XAction = BluePrism.Models.XAction;

    internal partial class ActionRule
    {
        #region Internal

        #region Converters

        private partial class LibMail_v2Converter : IBOConverter<LibMail_v2Converter>
        {
            /// <summary>
            /// Passes the library name "LibMail_v2" and the conversion context to the base type;
            /// the methods below use that context as contex for the palette and the log.
            /// </summary>
            public LibMail_v2Converter(in ConvertContext contex) : base("LibMail_v2", contex) { }
            #region Action activities

            /// <summary>
            /// Maps the snake_case parameters of the extended send action (ln_db_name, send_to,
            /// message_body and others) onto the same mail block that SendMailUniversal produces,
            /// so both actions end up as one block type.
            /// </summary>
            private RuleConvertResult SendMailExtended(in XAction xAction)
            {
                // The match is an exact, case-sensitive string comparison, so an action named with
                // different casing falls through to the null return.
                if (xAction.Resource.Action == "SendMailExtended")
                {

                    // The block is created from the context's palette and tied to this stage's id,
                    // so the result can be linked back to the stage that produced it.
                    var item = DesignerItem.Create(contex.BlocksPalette, "MyBlock6c9aa306066c44f0878f9455db85bb12", xAction.Stageid);
                    // Only input parameters are read here; this action maps no outputs.
                    var xParams = xAction.GetInputs();

                    // Each call takes the parameter with the given name from xParams and applies
                    // it to the named block property; the block property names differ from the
                    // parameter names, as with ln_db_name into MailBox.
                    _setPropertyByParamName(item.Content.Properties["MailBox"], in xAction, "ln_db_name", in xParams);
                    _setPropertyByParamName(item.Content.Properties["Principal"], in xAction, "principal", in xParams);
                    _setPropertyByParamName(item.Content.Properties["SendTo"], in xAction, "send_to", in xParams);
                    _setPropertyByParamName(item.Content.Properties["CopyTo"], in xAction, "copy_to", in xParams);
                    _setPropertyByParamName(item.Content.Properties["BlindCopyTo"], in xAction, "blind_copy_to", in xParams);
                    _setPropertyByParamName(item.Content.Properties["Subject"], in xAction, "subject", in xParams);
                    _setPropertyByParamName(item.Content.Properties["Body"], in xAction, "message_body", in xParams);
                    _setPropertyByParamName(item.Content.Properties["Attachments"], in xAction, "attachments", in xParams);
                    _setPropertyByParamName(item.Content.Properties["Id"], in xAction, "ItemId", in xParams);
                    // Service is assigned directly after all parameter mappings, so it is "Lotus"
                    // no matter which inputs the stage carried.
                    item.Content.Properties["Service"].Value = "Lotus";


                    return createResult(in xAction, in item);
                }

                return null;
            }

            /// <summary>
            /// Same target block as SendMailExtended, but the parameters use PascalCase names and
            /// SendAsMime is mapped as well, which the extended variant does not set.
            /// </summary>
            private RuleConvertResult SendMailUniversal(in XAction xAction)
            {
                if (xAction.Resource.Action == "SendMailUniversal")
                {

                    var item = DesignerItem.Create(contex.BlocksPalette, "MyBlock6c9aa306066c44f0878f9455db85bb12", xAction.Stageid);
                    var xParams = xAction.GetInputs();

                    // LnDbName here plays the role that ln_db_name plays in SendMailExtended, and
                    // both feed the MailBox property.
                    _setPropertyByParamName(item.Content.Properties["MailBox"], in xAction, "LnDbName", in xParams);
                    _setPropertyByParamName(item.Content.Properties["Principal"], in xAction, "Principal", in xParams);
                    _setPropertyByParamName(item.Content.Properties["SendTo"], in xAction, "SendTo", in xParams);
                    _setPropertyByParamName(item.Content.Properties["CopyTo"], in xAction, "CopyTo", in xParams);
                    _setPropertyByParamName(item.Content.Properties["BlindCopyTo"], in xAction, "BlindCopyTo", in xParams);
                    _setPropertyByParamName(item.Content.Properties["Subject"], in xAction, "Subject", in xParams);
                    _setPropertyByParamName(item.Content.Properties["Body"], in xAction, "Body", in xParams);
                    _setPropertyByParamName(item.Content.Properties["Attachments"], in xAction, "Attachments", in xParams);
                    _setPropertyByParamName(item.Content.Properties["Id"], in xAction, "Id", in xParams);
                    _setPropertyByParamName(item.Content.Properties["SendAsMime"], in xAction, "SendAsMime", in xParams);
                    // As in the extended variant, Service is fixed to "Lotus" after the mappings.
                    item.Content.Properties["Service"].Value = "Lotus";


                    return createResult(in xAction, in item);
                }

                return null;
            }

            #endregion

            #region Errors

            private RuleConvertResult TODO(in XAction xAction)
            {
                contex.AddMessageToLogWithHead(MsgLevelEm.WARNING, xAction, "This action activity was not found in the 'Mail' palette. Created TODO block with name '" + xAction.Name + "'.", StageEm.ConvertRule);
                var item = DesignerItem.Create(contex.BlocksPalette, "ToDoBlock", xAction.Stageid);

                return createResult(in xAction, in item);
            }

            #endregion
        }

        private partial class LibSql_v2Converter : IBOConverter<LibSql_v2Converter>
        {
            /// <summary>
            /// Passes the library name "LibSql_v2" and the conversion context to the base type, the
            /// same way the mail converter does.
            /// </summary>
            public LibSql_v2Converter(in ConvertContext contex) : base("LibSql_v2", contex) { }
            #region Action activities

            /// <summary>
            /// Maps the connection inputs and the SQL text onto the select block, then maps the
            /// Results output parameter. It is the only SQL handler here that reads outputs.
            /// </summary>
            private RuleConvertResult Select(in XAction xAction)
            {
                if (xAction.Resource.Action == "Select")
                {

                    var item = DesignerItem.Create(contex.BlocksPalette, "MyBlock821477c9e6ad4e848ac12efe56bd837b", xAction.Stageid);
                    var xParams = xAction.GetInputs();

                    _setPropertyByParamName(item.Content.Properties["Credentials"], in xAction, "Credentials", in xParams);
                    _setPropertyByParamName(item.Content.Properties["Server"], in xAction, "Server", in xParams);
                    // The stage parameter is named "Database" and the block property "DataBase";
                    // both names must stay spelled this way for the lookup to find them.
                    _setPropertyByParamName(item.Content.Properties["DataBase"], in xAction, "Database", in xParams);
                    _setPropertyByParamName(item.Content.Properties["Sql"], in xAction, "Sql", in xParams);

                    // Outputs are fetched separately from inputs, because the parameter named
                    // Results is looked up only in this output list.
                    var xOutputs = xAction.GetOutputs();

                    _setPropertyByParamName(item.Content.Properties["Results"], in xAction, "Results", in xOutputs);

                    return createResult(in xAction, in item);
                }

                return null;
            }

            /// <summary>
            /// The method is named InsertTable but it matches the action name "InsertCollection";
            /// only the string in the check decides which stages it handles.
            /// </summary>
            private RuleConvertResult InsertTable(in XAction xAction)
            {
                if (xAction.Resource.Action == "InsertCollection")
                {

                    var item = DesignerItem.Create(contex.BlocksPalette, "MyBlockadf9d944013b4670b40d32ce5b6d6850", xAction.Stageid);
                    var xParams = xAction.GetInputs();

                    _setPropertyByParamName(item.Content.Properties["Credentials"], in xAction, "Credentials", in xParams);
                    _setPropertyByParamName(item.Content.Properties["Server"], in xAction, "Server", in xParams);
                    _setPropertyByParamName(item.Content.Properties["DataBase"], in xAction, "Database", in xParams);
                    // The collection to insert arrives in the InsertData parameter and is stored
                    // in the block's Table property.
                    _setPropertyByParamName(item.Content.Properties["Table"], in xAction, "InsertData", in xParams);
                    _setPropertyByParamName(item.Content.Properties["TableName"], in xAction, "TableName", in xParams);
                    _setPropertyByParamName(item.Content.Properties["TypeName"], in xAction, "TypeName", in xParams);
                    return createResult(in xAction, in item);
                }

                return null;
            }

            /// <summary>
            /// Handles "Execute" with the same four connection and SQL inputs as Select, but it
            /// maps no output, so the block gets no result binding.
            /// </summary>
            private RuleConvertResult Execute(in XAction xAction)
            {
                if (xAction.Resource.Action == "Execute")
                {

                    var item = DesignerItem.Create(contex.BlocksPalette, "MyBlock53a54447061e43d4a3f573ef1f50b6b8", xAction.Stageid);
                    var xParams = xAction.GetInputs();

                    _setPropertyByParamName(item.Content.Properties["Credentials"], in xAction, "Credentials", in xParams);
                    _setPropertyByParamName(item.Content.Properties["Server"], in xAction, "Server", in xParams);
                    _setPropertyByParamName(item.Content.Properties["DataBase"], in xAction, "Database", in xParams);
                    _setPropertyByParamName(item.Content.Properties["Sql"], in xAction, "Sql", in xParams);
                    return createResult(in xAction, in item);
                }

                return null;
            }

            #endregion

            #region Errors

            private RuleConvertResult TODO(in XAction xAction)
            {
                contex.AddMessageToLogWithHead(MsgLevelEm.WARNING, xAction, "This action activity was not found in the 'Mail' palette. Created TODO block with name '" + xAction.Name + "'.", StageEm.ConvertRule);
                var item = DesignerItem.Create(contex.BlocksPalette, "ToDoBlock", xAction.Stageid);

                return createResult(in xAction, in item);
            }

            #endregion
        }

        private partial class LibEquationConverter : IBOConverter<LibEquationConverter>
        {
            /// <summary>
            /// Marked with NonConvertMethod, unlike the action handlers, because this is a helper
            /// that fills one property and returns nothing.
            /// </summary>
            [IWithConvertResultConverter.NonConvertMethod]
            protected void _setEquationPropertyByParamName(in Property property, in XAction xAction, string paramName, in System.Collections.Generic.IEnumerable<XParam> xParams)
            {
                // FirstOrDefault takes the first parameter with a matching name and yields null
                // when there is none, so a missing parameter leaves the property untouched and
                // does not throw.
                var p = xParams.FirstOrDefault(x => x.Name == paramName);
                if (p is null)
                {
                    // do nothing
                }

                else if (p.Direction == ParamDirectionEm.In)
                {
                    // For an input, a non-blank expression wins over a stage reference; the stage
                    // is used only when the expression is blank or whitespace.
                    if (!string.IsNullOrWhiteSpace(p.Expression))
                    {
                        // The expression is lowercased only for the comparison, so "TRUE", "True"
                        // and "true" all become "True". Anything else is passed on in its original
                        // casing.
                        switch (p.Expression.ToLower()) 
                        {
                            case "true": {
                                property.Value = "True";
                                break;
                            }
                            case "false": {
                                property.Value = "False";
                                break;
                            }
                            default: {

                                // Any other expression, for example arithmetic or a field
                                // reference, is converted by the shared expression converter along
                                // with the context and the stage, for logging.
                                IExConverters.setPropertyFromExpression(in property, p.Expression, in contex, xAction);
                                break;
                            }
                        }

                    } else if (!string.IsNullOrWhiteSpace(p.Stage))
                    {
                        // The stage name is wrapped in square brackets so that it is converted as
                        // a reference expression; the ?? "" guards against the wrapper returning
                        // null.
                        IExConverters.setPropertyFromExpression(in property, p.Stage.WrapWithSqureBrackets() ?? "", in contex, xAction);
                    }


                } else if (p.Direction == ParamDirectionEm.Out)
                {
                    // Output parameters ignore any expression: only a non-blank stage name is
                    // used, as the target reference.
                    if (!string.IsNullOrWhiteSpace(p.Stage))
                    {
                        IExConverters.setPropertyFromExpression(in property, p.Stage.WrapWithSqureBrackets() ?? "", in contex, xAction);
                    }
                }

            }

            /// <summary>
            /// Converts a send-key parameter into a key label in the property and returns the text
            /// that still needs handling: an empty string after a match, or the original expression
            /// when neither table knows it. Single throws when the parameter is missing or appears
            /// more than once.
            /// </summary>
            [IWithConvertResultConverter.NonConvertMethod]
            protected String _setSendKeyPropertyByParamName(in Property property, in XAction xAction, string paramName, in System.Collections.Generic.IEnumerable<XParam> xParams)
            {

                XParam p = xParams!.Single(x => x.Name == paramName);

                // When the expression is blank, neither lookup runs and the property keeps
                // whatever value it had, so the return value at the end depends on that earlier
                // value.
                if (!string.IsNullOrWhiteSpace(p.Expression))
                {
                    // Names are matched loosely: the text is lowercased and every quote and space
                    // is removed. For example the expression "\"Page Up\"" becomes pageup and then
                    // PageUp, and "\"F 10\"" becomes f10 and then F10.
                    var expression = p.Expression.ToLower().Replace("\"", "").Replace(" ", "").Trim();
                    // Each known key name maps to its display label. An unknown name yields "",
                    // which sends the text on to the key-code table below.
                    property.Value = expression switch
                    {
                        "enter" => "Enter",
                        "home" => "Home",
                        "end" => "End",
                        "pageup" => "PageUp",
                        "pagedown" => "PageDown",
                        "lefttab" => "Left Tab",
                        "righttab" => "Right Tab",
                        "delete" => "Delete",
                        "backspace" => "Backspace",
                        "clear" => "Clear",
                        "erase" => "Erase",
                        "eraseinput" => "Erase Input",
                        "insert" => "Insert",
                        "shift" => "Shift",
                        "alt" => "Alt",
                        "f1" => "F1",
                        "f2" => "F2",
                        "f3" => "F3",
                        "f4" => "F4",
                        "f5" => "F5",
                        "f6" => "F6",
                        "f7" => "F7",
                        "f8" => "F8",
                        "f9" => "F9",
                        "f10" => "F10",
                        "f11" => "F11",
                        "f12" => "F12",
                        "f13" => "F13",
                        "f14" => "F14",
                        "f15" => "F15",
                        "f16" => "F16",
                        "f17" => "F17",
                        "f18" => "F18",
                        "f19" => "F19",
                        "f20" => "F20",
                        "f21" => "F21",
                        "f22" => "F22",
                        "f23" => "F23",
                        "f24" => "F24",
                        "cursorup" => "Cursor Up",
                        "cursorupfast" => "Cursor Up Fast",
                        "cursordown" => "Cursor Down",
                        "cursordownfast" => "Cursor Down Fast",
                        "cursorleft" => "Cursor Left",
                        "cursorleftfast" => "Cursor Left Fast",
                        "cursorright" => "Cursor Right",
                        "cursorrightfast" => "Cursor Right Fast",
                        "cursorselect" => "Cursor Select",
                        "aehllapifuncntion" => "AEhllapiFuncntion",
                        "altcursor" => "AltCursor",
                        "at" => "At",
                        "backwardwordtab" => "Backward Word Tab",
                        "cmdfunctionkey" => "CmdFunctionKey",
                        "dbcs" => "DBCS",
                        "devicecancel" => "Device Cancel",
                        "dup" => "Dup",
                        "field-" => "Field -",
                        "field+" => "Field +",
                        "fieldexit" => "Field Exit",
                        "fieldmark" => "Field Mark",
                        "help" => "Help",
                        "hexadecimal" => "Hexadecimal",
                        "inserttoggle" => "Insert Toggle",
                        "jump" => "Jump",
                        "newline" => "New Line",
                        "pa1" => "PA1",
                        "pa2" => "PA2",
                        "pa3" => "PA3",
                        "pa4" => "PA4",
                        "pa5" => "PA5",
                        "pa6" => "PA6",
                        "pa7" => "PA7",
                        "pa8" => "PA8",
                        "pa9" => "PA9",
                        "pa10" => "PA10",
                        "localprint" => "LocalPrint",
                        "print(personalcomputer)" => "Print (Personal Computer)",
                        "printpresentationspaceonhost" => "Print Presentation Space on Host",
                        "recordbackspace" => "Record Backspace",
                        "red" => "Red",
                        "reset" => "Reset",
                        "resetreversevideo" => "Reset Reverse Video",
                        "reversevideo" => "Reverse Video",
                        "underscore" => "Underscore",
                        "blue" => "Blue",
                        "yellow" => "Yellow",
                        _ => ""
                    };

                    // Runs only when the name lookup found nothing. The expression text is re-read
                    // from the parameter, so the lowercasing above has no effect on this lookup.
                    if (property.Value == "")
                    {
                        // Case is kept here because the codes are case-sensitive. For example "@a"
                        // gives "F10" while "@A" gives "Alt", and "@E" differs from "@e". Only
                        // surrounding whitespace and quotes are removed, and a doubled quote inside
                        // is one quote, so a code with inner spaces will not match.
                        expression = System.Text.RegularExpressions.Regex.Replace(p.Expression.Trim(), "^\"(.*)\"$", "$1").Replace("\"\"", "\"");
                        // Key codes are matched exactly. For example the expression "\"@\"\"\""
                        // has its outer quotes stripped to @"" and the doubled quote folded to @",
                        // which gives PA7; "\"@A@F\"" becomes @A@F and gives Erase Input.
                        property.Value = expression switch
                        {
                            "@E" => "Enter",
                            "@0" => "Home",
                            "@q" => "End",
                            "@u" => "PageUp",
                            "@v" => "PageDown",
                            "@B" => "Left Tab",
                            "@T" => "Right Tab",
                            "@D" => "Delete",
                            "@<" => "Backspace",
                            "@C" => "Clear",
                            "@F" => "Erase",
                            "@A@F" => "Erase Input",
                            "@I" => "Insert",
                            "@S" => "Shift",
                            "@A" => "Alt",
                            "@1" => "F1",
                            "@2" => "F2",
                            "@3" => "F3",
                            "@4" => "F4",
                            "@5" => "F5",
                            "@6" => "F6",
                            "@7" => "F7",
                            "@8" => "F8",
                            "@9" => "F9",
                            "@a" => "F10",
                            "@b" => "F11",
                            "@c" => "F12",
                            "@d" => "F13",
                            "@e" => "F14",
                            "@f" => "F15",
                            "@g" => "F16",
                            "@h" => "F17",
                            "@i" => "F18",
                            "@j" => "F19",
                            "@k" => "F20",
                            "@l" => "F21",
                            "@m" => "F22",
                            "@n" => "F23",
                            "@o" => "F24",
                            "@U" => "Cursor Up",
                            "@A@U" => "Cursor Up Fast",
                            "@V" => "Cursor Down",
                            "@A@V" => "Cursor Down Fast",
                            "@L" => "Cursor Left",
                            "@A@L" => "Cursor Left Fast",
                            "@Z" => "Cursor Right",
                            "@A@Z" => "Cursor Right Fast",
                            "@A@J" => "Cursor Select",
                            "@A@Q" => "AEhllapiFuncntion",
                            "@$" => "AltCursor",
                            "@@" => "At",
                            "@A@z" => "Backward Word Tab",
                            "@A@Y" => "CmdFunctionKey",
                            "@X" => "DBCS",
                            "@A@R" => "Device Cancel",
                            "@S@x" => "Dup",
                            "@A@-" => "Field -",
                            "@A@+" => "Field +",
                            "@A@E" => "Field Exit",
                            "@S@y" => "Field Mark",
                            "@H" => "Help",
                            "@A@X" => "Hexadecimal",
                            "@A@I" => "Insert Toggle",
                            "@J" => "Jump",
                            "@N" => "New Line",
                            "@x" => "PA1",
                            "@y" => "PA2",
                            "@z" => "PA3",
                            "@+" => "PA4",
                            "@%" => "PA5",
                            "@&" => "PA6",
                            "@\"" => "PA7",
                            "@(" => "PA8",
                            "@)" => "PA9",
                            "@*" => "PA10",
                            "@P" => "LocalPrint",
                            "@A@t" => "Print (Personal Computer)",
                            "@S@E" => "Print Presentation Space on Host",
                            "@A@<" => "Record Backspace",
                            "@A@d" => "Red",
                            "@R" => "Reset",
                            "@A@c" => "Reset Reverse Video",
                            "@A@9" => "Reverse Video",
                            "@A@b" => "Underscore",
                            "@A@h" => "Blue",
                            "@A@g" => "Yellow",
                            _ => ""
                        };
                    }
                }

                // When both tables miss, or a blank expression left the property at "", the
                // property is still empty and the unmodified expression is handed back to the
                // caller. A literal text such as "\"abc\"" takes this path.
                if (property.Value == "")
                {
                    return p.Expression!;
                }
                // An empty return means the property now holds a recognised key label and nothing
                // is left for the caller to handle.
                return "";
            }

        }

        #endregion

        #endregion
    }
}
