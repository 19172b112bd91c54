using BluePrismCnv.Business.BluePrism.Models;
using BluePrismCnv.Business.Sherpa;
using SherpaCore;
using SherpaCore.Models;
using System.Linq;
using static BluePrismCnv.Business.ConvertRules.RuleUtils;

namespace BluePrismCnv.Business.ConvertRules
{
    /// <summary>
    /// Provides automatic action type and action argument conversion rule support
    /// </summary>
    /// <remarks>
    /// Internal class
    ///     Rule for automatic action type and action argument conversion
    /// </remarks>
    internal partial class ActionRule : WithArgumentsRule<ActionRule>, IWithConvertResultConverter, IExConverters
    {
        /// <summary>
        /// Rule for convert action activity of the LibEfficiency_v2 object to sherpa block.
        /// </summary>
        private class LibEfficiency_v2Converter : IBOConverter<LibEfficiency_v2Converter>
        {
            /// <summary>
            /// Passes the library name "LibEfficiency_v2" and the context to the base; the other
            /// methods read the palette and the log through contex.
            /// </summary>
            public LibEfficiency_v2Converter(in ConvertContext contex) : base("LibEfficiency_v2", contex) { }
            /// <summary>
            /// C# string == is an ordinal, case-sensitive comparison, so only the exact action name
            /// "BotAlive" matches. Any other name returns null.
            /// </summary>
            private RuleConvertResult BotAlive(in XAction xAction)
            {
                if (xAction.Resource.Action == "BotAlive")
                {
                    DesignerItem result;
                    {
                        // The block is looked up in the context palette by its key, and the source
                        // stage id is passed along with it.
                        result = DesignerItem.Create(contex.BlocksPalette, "MyBlock3874c056461b4af9aafc77dca385848b", xAction.Stageid);

                        // The input list is fetched once and reused for every property lookup
                        // below.
                        var inputs = xAction.GetInputs();
                        // Source parameter names are matched as literal strings, so the spaced
                        // name "Time offset" feeds the block property TimeOffset.
                        _setPropertyByParamName(result.Content.Properties["TimeOffset"], in xAction, "Time offset", in inputs);
                        _setPropertyByParamName(result.Content.Properties["Comment"], in xAction, "Comment", in inputs);
                    }
                    // createResult pairs the source action with the finished block to form this
                    // method's single RuleConvertResult.
                    return IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, in result);
                }

                return null;
            }
        }

        /// <summary>
        /// Rule for convert action activity of the e-mail library to sherpa block.
        /// </summary>
        private partial class LibEmail_v1Converter : IBOConverter<LibEmail_v1Converter>
        {
            /// <summary>
            /// Registers this converter under the library name "LibEmail_v1".
            /// </summary>
            public LibEmail_v1Converter(in ConvertContext contex) : base("LibEmail_v1", contex) { }
            #region Send
            #region To Work (signatures)
            /// <summary>
            /// Maps the SendMailUniversal action onto the send-mail block, filling ten properties
            /// from inputs of mostly identical names.
            /// </summary>
            private RuleConvertResult SendMailUniversal(in XAction xAction)
            {
                if (xAction.Resource.Action == "SendMailUniversal")
                {
                    DesignerItem result;
                    {
                        // LibMail_v1's Send_Mail also uses this palette key, so both libraries
                        // produce the same block type.
                        result = DesignerItem.Create(contex.BlocksPalette, "MyBlock794a0d8ad10c47778213fdb183457a9e", xAction.Stageid);

                        var inputs = xAction.GetInputs();
                        _setPropertyByParamName(result.Content.Properties["Tag"], in xAction, "Tag", in inputs);
                        _setPropertyByParamName(result.Content.Properties["SendTo"], in xAction, "SendTo", in inputs);
                        _setPropertyByParamName(result.Content.Properties["Subject"], in xAction, "Subject", in inputs);
                        _setPropertyByParamName(result.Content.Properties["MessageBody"], in xAction, "MessageBody", in inputs);
                        _setPropertyByParamName(result.Content.Properties["Attachments"], in xAction, "Attachments", in inputs);
                        _setPropertyByParamName(result.Content.Properties["DeferUntil"], in xAction, "DeferUntil", in inputs);
                        // The source parameter is looked up under the literal name "Princcipal"
                        // and written to the block property Principal.
                        _setPropertyByParamName(result.Content.Properties["Principal"], in xAction, "Princcipal", in inputs);
                        _setPropertyByParamName(result.Content.Properties["CopyTo"], in xAction, "CopyTo", in inputs);
                        _setPropertyByParamName(result.Content.Properties["BlindCopyTo"], in xAction, "BlindCopyTo", in inputs);
                        _setPropertyByParamName(result.Content.Properties["SendAsMime"], in xAction, "SendAsMime", in inputs);
                    }
                    return IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, in result);
                }

                return null;
            }
            #endregion // To Work (signatures)
            #endregion

            /// <summary>
            /// Fallback conversion. Unlike the other methods it checks no action name and never
            /// returns null: it always logs and yields a placeholder block.
            /// </summary>
            private RuleConvertResult TODO(in XAction xAction)
            {
                contex.AddMessageToLogWithHead(MsgLevelEm.Attention, xAction, "This action activity was not found in the 'Mail' palette. Created TODO block with name '" + xAction.Name + "'.", StageEm.DESIGNER);


                var todoItem = DesignerItem.Create(contex.BlocksPalette, "ToDoBlock", xAction.Stageid);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, in todoItem);
            }
        }

        /// <summary>
        /// Rule for convert action activity of the LibMail_v1 object to sherpa block.
        /// </summary>
        private class LibMail_v1Converter : IBOConverter<LibMail_v1Converter>
        {
            /// <summary>
            /// Registers this converter under the library name "LibMail_v1".
            /// </summary>
            public LibMail_v1Converter(in ConvertContext contex) : base("LibMail_v1", contex) { }
            #region Send
            #region To Work (signatures)
            /// <summary>
            /// Matches the action name "Send Mail", with a space. It fills only four of the
            /// send-mail block's properties, mapping "Email address" to SendTo and "Theme" to
            /// Subject.
            /// </summary>
            private RuleConvertResult Send_Mail(in XAction xAction)
            {
                if (xAction.Resource.Action == "Send Mail")
                {
                    DesignerItem result;
                    {
                        result = DesignerItem.Create(contex.BlocksPalette, "MyBlock794a0d8ad10c47778213fdb183457a9e", xAction.Stageid);

                        var inputs = xAction.GetInputs();
                        _setPropertyByParamName(result.Content.Properties["SendTo"], in xAction, "Email address", in inputs);
                        _setPropertyByParamName(result.Content.Properties["Subject"], in xAction, "Theme", in inputs);
                        _setPropertyByParamName(result.Content.Properties["MessageBody"], in xAction, "Message body", in inputs);
                        _setPropertyByParamName(result.Content.Properties["Attachments"], in xAction, "Attachments", in inputs);
                    }
                    return IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, in result);
                }

                return null;
            }
            #endregion // To Work (signatures)
            #endregion

            private RuleConvertResult TODO(in XAction xAction)
            {
                contex.AddMessageToLogWithHead(MsgLevelEm.Attention, xAction, "This action activity was not found in the 'Mail' palette. Created TODO block with name '" + xAction.Name + "'.", StageEm.DESIGNER);


                var todoItem = DesignerItem.Create(contex.BlocksPalette, "ToDoBlock", xAction.Stageid);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, in todoItem);
            }
        }

        /// <summary>
        /// Rule for convert action activity of the LibMail_v2 object to sherpa block.
        /// </summary>
        private partial class LibMail_v2Converter : IBOConverter<LibMail_v2Converter>
        {
            #region Sub routine
            /// <summary>
            /// Helper for GetMail and GetMailExchange. It carries the NonConvertMethod attribute,
            /// unlike the conversion methods, and takes the already-built mail block as xItem.
            /// </summary>
            [IWithConvertResultConverter.NonConvertMethod]
            private MultipleConvertResult WriteResultWithOutputsCode(in XAction xAction, DesignerItem xItem)
            {
                // The code block is created without a stage id, unlike the blocks built from
                // source stages.
                DesignerItem codeItem = DesignerItem.Create(contex.BlocksPalette, "InvokeExpression");

                // Set all stage that was mentioned with #Columns
                var boundOutputs = xAction.GetOutputs().Where(x => x.Stage.Trim() != "");
                // With no bound outputs the helper returns null, and the caller's ?? then produces
                // a single mail result instead.
                if (boundOutputs is null || !boundOutputs.Any())
                {
                    return null;
                }
                else
                {
                    // Builds one PowerShell-style assignment per bound output, reading each value
                    // from the first row of $Result by column name.
                    string script = "";
                    foreach (XParam item in boundOutputs)
                    {
                        // Example: an output named Subject bound to stage MailSubject adds the
                        // line $MailSubject = $Result.Rows[0].'Subject'; followed by CRLF.
                        script += "$" + item.Stage + " = $Result.Rows[0].'" + item.Name + "';\r\n";
                    }
                    // Trim removes the trailing CRLF left by the last line. The whole script goes
                    // into the single Expression1 property.
                    codeItem.Content.Properties["Expression1"].Value = script.Trim();

                    // The code block takes the action's subsheet and the action's original NextId.
                    RuleConvertResult codeResult = new RuleConvertResult() { HeadItem = codeItem, SubsheetId = xAction.Subsheet.SubsheetId, NextId = xAction.NextId };
                    // The mail result is built with codeItem.ID. Because the code result keeps
                    // xAction.NextId, the code block sits between the mail block and the action's
                    // original successor.
                    RuleConvertResult mailResult = IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, in xItem, codeItem.ID);
                    return new MultipleConvertResult()
                    {
                        Results = new RuleConvertResult[] { mailResult, codeResult },
                        // Second write it
                        Status = ConvertStatusEm.Skip
                    };
                }
            }
            #endregion

            /// <summary>
            /// Lotus variant of mail retrieval. It fills MailBox and Folder from ln_db_name and
            /// ln_email_folder and may append an output-copying code block.
            /// </summary>
            private RuleConvertResult GetMail(in XAction xAction)
            {
                if (xAction.Resource.Action == "GetMail")
                {
                    DesignerItem result;
                    {
                        // GetMailExchange uses the same palette key, so the Service property set
                        // below is what tells the two variants apart.
                        result = DesignerItem.Create(contex.BlocksPalette, "MyBlock34e777d363374a9e8baca604f45ef6e1", xAction.Stageid);

                        var inputs = xAction.GetInputs();
                        _setPropertyByParamName(result.Content.Properties["MailBox"], in xAction, "ln_db_name", in inputs);
                        _setPropertyByParamName(result.Content.Properties["Folder"], in xAction, "ln_email_folder", in inputs);

                        // A fixed literal, not taken from the inputs.
                        result.Content.Properties["Service"].Value = "Lotus";

                        // With stage-bound outputs this yields the mail block plus the code block.
                        // Otherwise WriteResultWithOutputsCode returns null and only the mail block
                        // is written.
                        return WriteResultWithOutputsCode(in xAction, result) // Get result 
                            ?? IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, in result); // Write itself
                    }
                }

                return null;
            }

            /// <summary>
            /// Exchange variant of GetMail. Same block and same output handling, but the inputs are
            /// ExDbName and ExEmailFolder, and Service is "Exchange".
            /// </summary>
            private RuleConvertResult GetMailExchange(in XAction xAction)
            {
                if (xAction.Resource.Action == "GetMailExchange")
                {
                    DesignerItem result;
                    {
                        result = DesignerItem.Create(contex.BlocksPalette, "MyBlock34e777d363374a9e8baca604f45ef6e1", xAction.Stageid);

                        var inputs = xAction.GetInputs();
                        _setPropertyByParamName(result.Content.Properties["MailBox"], in xAction, "ExDbName", in inputs);
                        _setPropertyByParamName(result.Content.Properties["Folder"], in xAction, "ExEmailFolder", in inputs);

                        result.Content.Properties["Service"].Value = "Exchange";
                        return WriteResultWithOutputsCode(in xAction, result) // Get result 
                            ?? IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, in result); // Write itself
                    }
                }

                return null;
            }

            /// <summary>
            /// Lotus mail move. It fills MailBox, Unid, FolderOut and FolderIn. It does not call
            /// WriteResultWithOutputsCode, so only the block itself is returned.
            /// </summary>
            private RuleConvertResult MoveMail(in XAction xAction)
            {
                if (xAction.Resource.Action == "MoveMail")
                {
                    DesignerItem result;
                    {
                        // Shared with MoveMailExchange; the two are told apart only by the Service
                        // value.
                        result = DesignerItem.Create(contex.BlocksPalette, "MyBlockc16c0bef2d134b4985ccaad6a045f156", xAction.Stageid);

                        var inputs = xAction.GetInputs();
                        _setPropertyByParamName(result.Content.Properties["MailBox"], in xAction, "ln_db_name", in inputs);
                        _setPropertyByParamName(result.Content.Properties["Unid"], in xAction, "unid", in inputs);
                        _setPropertyByParamName(result.Content.Properties["FolderOut"], in xAction, "folder_out", in inputs);
                        _setPropertyByParamName(result.Content.Properties["FolderIn"], in xAction, "folder_in", in inputs);

                        result.Content.Properties["Service"].Value = "Lotus";
                    }
                    return IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, in result);
                }

                return null;
            }

            /// <summary>
            /// Exchange mail move with the same unid and folder inputs as MoveMail.
            /// </summary>
            private RuleConvertResult MoveMailExchange(in XAction xAction)
            {
                if (xAction.Resource.Action == "MoveMailExchange")
                {
                    DesignerItem result;
                    {
                        result = DesignerItem.Create(contex.BlocksPalette, "MyBlockc16c0bef2d134b4985ccaad6a045f156", xAction.Stageid);

                        var inputs = xAction.GetInputs();
                        // Looks up "exDbName" with a lowercase e, as written, while
                        // GetMailExchange and SendMailExchange look up "ExDbName".
                        _setPropertyByParamName(result.Content.Properties["MailBox"], in xAction, "exDbName", in inputs);
                        _setPropertyByParamName(result.Content.Properties["Unid"], in xAction, "unid", in inputs);
                        _setPropertyByParamName(result.Content.Properties["FolderOut"], in xAction, "folder_out", in inputs);
                        _setPropertyByParamName(result.Content.Properties["FolderIn"], in xAction, "folder_in", in inputs);

                        result.Content.Properties["Service"].Value = "Exchange";
                    }
                    return IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, in result);
                }

                return null;
            }

            #region Send
            #region To Work (signatures)
            /// <summary>
            /// Lotus send. Snake-case inputs map onto block properties, for example message_body to
            /// Body and ItemId to Id, and Service is set to "Lotus".
            /// </summary>
            private RuleConvertResult SendMail(in XAction xAction)
            {
                if (xAction.Resource.Action == "SendMail")
                {
                    DesignerItem result;
                    {
                        // SendMailExchange uses the same palette key; it fills more properties and
                        // sets Service to "Exchange".
                        result = DesignerItem.Create(contex.BlocksPalette, "MyBlock6c9aa306066c44f0878f9455db85bb12", xAction.Stageid);

                        var inputs = xAction.GetInputs();
                        _setPropertyByParamName(result.Content.Properties["MailBox"], in xAction, "ln_db_name", in inputs);
                        _setPropertyByParamName(result.Content.Properties["SendTo"], in xAction, "send_to", in inputs);
                        _setPropertyByParamName(result.Content.Properties["Subject"], in xAction, "subject", in inputs);
                        _setPropertyByParamName(result.Content.Properties["Body"], in xAction, "message_body", in inputs);
                        _setPropertyByParamName(result.Content.Properties["Attachments"], in xAction, "attachments", in inputs);
                        _setPropertyByParamName(result.Content.Properties["Id"], in xAction, "ItemId", in inputs);

                        result.Content.Properties["Service"].Value = "Lotus";
                    }
                    return IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, in result);
                }

                return null;
            }

            /// <summary>
            /// Exchange send. It fills eleven properties, adding CopyTo, BlindCopyTo, SendAsMime,
            /// ImageInLine and Forwarded to the Lotus set.
            /// </summary>
            private RuleConvertResult SendMailExchange(in XAction xAction)
            {
                if (xAction.Resource.Action == "SendMailExchange")
                {
                    DesignerItem result;
                    {
                        result = DesignerItem.Create(contex.BlocksPalette, "MyBlock6c9aa306066c44f0878f9455db85bb12", xAction.Stageid);

                        var inputs = xAction.GetInputs();
                        _setPropertyByParamName(result.Content.Properties["MailBox"], in xAction, "ExDbName", in inputs);
                        _setPropertyByParamName(result.Content.Properties["SendTo"], in xAction, "SendTo", in inputs);
                        _setPropertyByParamName(result.Content.Properties["CopyTo"], in xAction, "CopyTo", in inputs);
                        _setPropertyByParamName(result.Content.Properties["BlindCopyTo"], in xAction, "BlindCopyTo", in inputs);
                        _setPropertyByParamName(result.Content.Properties["Subject"], in xAction, "Subject", in inputs);
                        _setPropertyByParamName(result.Content.Properties["Body"], in xAction, "Body", in inputs);
                        _setPropertyByParamName(result.Content.Properties["Attachments"], in xAction, "Attachments", in inputs);
                        _setPropertyByParamName(result.Content.Properties["Id"], in xAction, "Id", in inputs);
                        _setPropertyByParamName(result.Content.Properties["SendAsMime"], in xAction, "SendAsMime", in inputs);
                        // The input "ImageInline" feeds the block property "ImageInLine"; the two
                        // names differ in case.
                        _setPropertyByParamName(result.Content.Properties["ImageInLine"], in xAction, "ImageInline", in inputs);
                        _setPropertyByParamName(result.Content.Properties["Forwarded"], in xAction, "Forwarded", in inputs);

                        result.Content.Properties["Service"].Value = "Exchange";
                    }
                    return IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, in result);
                }

                return null;
            }
            #endregion // To Work (signatures)
            #endregion

        }

        /// <summary>
        /// Rule for convert action activity of the LibEqInformation_v1 object to sherpa block.
        /// </summary>
        private class LibEqInformation_v1Converter : IBOConverter<LibEqInformation_v1Converter>
        {
            /// <summary>
            /// Registers this converter under the library name "LibEqInformation_v1".
            /// </summary>
            public LibEqInformation_v1Converter(in ConvertContext contex) : base("LibEqInformation_v1", contex) { }
            /// <summary>
            /// Converts GetUnitByDate. It reads one input, Date, and also maps the output parameter
            /// Unit into a block property.
            /// </summary>
            private RuleConvertResult GetUnitByDate(in XAction xAction)
            {
                if (xAction.Resource.Action == "GetUnitByDate")
                {
                    DesignerItem result;
                    {
                        result = DesignerItem.Create(contex.BlocksPalette, "MyBlock25c7b7ac3c3640fab5a290472a6f9d1a", xAction.Stageid);

                        var inputs = xAction.GetInputs();
                        _setPropertyByParamName(result.Content.Properties["Date"], in xAction, "Date", in inputs);
                        // The outputs list goes through the same helper as the inputs, so the Unit
                        // property is filled from the output parameter named Unit.
                        var outputs = xAction.GetOutputs();
                        _setPropertyByParamName(result.Content.Properties["Unit"], in xAction, "Unit", in outputs);
                    }
                    return IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, in result);
                }

                return null;
            }

            /// <summary>
            /// Converts GetUnitByPeriod. It reads the StartPeriod and EndPeriod inputs and the
            /// Units output.
            /// </summary>
            private RuleConvertResult GetUnitByPeriod(in XAction xAction)
            {
                if (xAction.Resource.Action == "GetUnitByPeriod")
                {
                    DesignerItem result;
                    {
                        // A different palette key from GetUnitByDate, because the period block has
                        // two inputs and returns Units.
                        result = DesignerItem.Create(contex.BlocksPalette, "MyBlockf08f9f4faa7c43f099a05a40b6fbad88", xAction.Stageid);

                        var inputs = xAction.GetInputs();
                        _setPropertyByParamName(result.Content.Properties["StartPeriod"], in xAction, "StartPeriod", in inputs);
                        _setPropertyByParamName(result.Content.Properties["EndPeriod"], in xAction, "EndPeriod", in inputs);
                        var outputs = xAction.GetOutputs();
                        _setPropertyByParamName(result.Content.Properties["Units"], in xAction, "Units", in outputs);
                    }
                    return IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, in result);
                }

                return null;
            }

            private RuleConvertResult TODO(in XAction xAction)
            {
                contex.AddMessageToLogWithHead(MsgLevelEm.Attention, xAction, "This action activity was not found in the 'Mail' palette. Created TODO block with name '" + xAction.Name + "'.", StageEm.DESIGNER);


                var todoItem = DesignerItem.Create(contex.BlocksPalette, "ToDoBlock", xAction.Stageid);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(in xAction, in todoItem);
            }
        }
    }

}
