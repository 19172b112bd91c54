/*
 * Converts Blue Prism work-queue and email business-object actions into designer blocks. Each
 * converter method first compares the action name exactly and returns null if it differs. On a
 * match it creates a block from the palette under the stage id and copies named input or output
 * parameters onto block properties through _setPropertyByParamName. Where a queue status filter
 * applies, it writes fixed status text. It then wraps the block with createResult. The email Send
 * conversion also reads field names of a collection stage from the whole exported document,
 * converting it to JSON to find them.
 */
using System.Linq;
using BluePrismCnv.Business.BluePrism.Models;
using SherpaCore.DesignerItems;
using SherpaCore.Models;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;
using System.Transactions;
using System.Xml;
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq.Expressions;
using Microsoft.CodeAnalysis.CSharp;
using Newtonsoft.Json;

namespace BluePrismCnv.Business.ConvertRules;
internal partial class ActionRule : WithArgumentsRule<ActionRule>, IWithConvertResultConverter, IExConverters
{
    partial class WorkQueuesConverter : IBOConverter<WorkQueuesConverter>
    {
        /// <summary>
        /// Turns "Get Exception Items" into an OrchGetListTask block. It maps queue, key, tag and
        /// start-date filters from inputs and pins the status filter to both failure kinds.
        /// </summary>
        RuleConvertResult GetExceptionItems(in XAction xAction)
        {
            if (xAction.Resource.Action == "Get Exception Items")
            {
                var item = DesignerItem.Create(contex.BlocksPalette, "OrchGetListTask", xAction.Stageid);

                var inputs = xAction.GetInputs();

                _setPropertyByParamName(item.Content.Properties[nameof(OrchGetListTaskWorkArg.QueueGuid)], xAction, "Queue Name", inputs);
                _setPropertyByParamName(item.Content.Properties[nameof(OrchGetListTaskWorkArg.FilterTaskName)], xAction, "Key Filter", inputs);
                _setPropertyByParamName(item.Content.Properties[nameof(OrchGetListTaskWorkArg.FilterTags)], xAction, "Tag Filter", inputs);
                _setPropertyByParamName(item.Content.Properties[nameof(OrchGetListTaskWorkArg.CreatedLater)], xAction, "Start Date", inputs);
                // A blank or whitespace-only "Maximum Rows" is replaced by the expression text
                // "[int]::MaxValue", so the list is effectively unbounded. For example, "" becomes
                // "[int]::MaxValue", while "50" stays "50".
                _setPropertyByParamName(item.Content.Properties[nameof(OrchGetListTaskWorkArg.FilterMaxCount)], xAction, "Maximum Rows", inputs, (maximum) =>
                 String.IsNullOrWhiteSpace(maximum) ? "[int]::MaxValue" : maximum);

                // The status filter is one comma-separated string. Application and business
                // failures are both included because the source action returns exceptions of
                // either kind.
                item.Content.Properties[nameof(OrchGetListTaskWorkArg.FilterTaskStatus)].Value = "Failed (Application),Failed (Business)";

                // The result list is bound from the action's outputs, not its inputs, so the
                // "Exception Items" output variable receives the task list.
                _setPropertyByParamName(item.Content.Properties[nameof(OrchGetListTaskWorkArg.ListTaskGuid)], xAction, "Exception Items", xAction.GetOutputs());

                return createResult(xAction, item);
            }
            // Null means this method does not handle the action; the comparison is exact and
            // case-sensitive.
            return null;
        }

        /// <summary>
        /// Same mapping as GetExceptionItems, except the status filter is "Success" and the output
        /// parameter is "Completed Items".
        /// </summary>
        RuleConvertResult GetCompletedItems(in XAction xAction)
        {
            if (xAction.Resource.Action == "Get Completed Items")
            {
                var item = DesignerItem.Create(contex.BlocksPalette, "OrchGetListTask", xAction.Stageid);

                var inputs = xAction.GetInputs();

                _setPropertyByParamName(item.Content.Properties[nameof(OrchGetListTaskWorkArg.QueueGuid)], xAction, "Queue Name", inputs);
                _setPropertyByParamName(item.Content.Properties[nameof(OrchGetListTaskWorkArg.FilterTaskName)], xAction, "Key Filter", inputs);
                _setPropertyByParamName(item.Content.Properties[nameof(OrchGetListTaskWorkArg.FilterTags)], xAction, "Tag Filter", inputs);
                _setPropertyByParamName(item.Content.Properties[nameof(OrchGetListTaskWorkArg.CreatedLater)], xAction, "Start Date", inputs);
                _setPropertyByParamName(item.Content.Properties[nameof(OrchGetListTaskWorkArg.FilterMaxCount)], xAction, "Maximum Rows", inputs, (maximum) =>
                 String.IsNullOrWhiteSpace(maximum) ? "[int]::MaxValue" : maximum);

                item.Content.Properties[nameof(OrchGetListTaskWorkArg.FilterTaskStatus)].Value = "Success";

                _setPropertyByParamName(item.Content.Properties[nameof(OrchGetListTaskWorkArg.ListTaskGuid)], xAction, "Completed Items", xAction.GetOutputs());

                return createResult(xAction, item);
            }
            return null;
        }

        /// <summary>
        /// Converts "Defer" into an OrchSetTaskStatus block that sets the status to "Postponed".
        /// The "Until" input becomes PostponedTo.
        /// </summary>
        RuleConvertResult Defer(in XAction xAction)
        {
            if (xAction.Resource.Action == "Defer")
            {
                var item = DesignerItem.Create(contex.BlocksPalette, "OrchSetTaskStatus", xAction.Stageid);

                var inputs = xAction.GetInputs();

                _setPropertyByParamName(item.Content.Properties[nameof(OrchSetTaskStatusWorkArg.TaskGuid)], xAction, "Item ID", inputs);
                item.Content.Properties[nameof(OrchSetTaskStatusWorkArg.Status)].Value = "Postponed";
                _setPropertyByParamName(item.Content.Properties[nameof(OrchSetTaskStatusWorkArg.PostponedTo)], xAction, "Until", inputs);

                return createResult(xAction, item);
            }
            return null;
        }

        /// <summary>
        /// Converts "Get Report Data" into an OrchGetListTask block. Only the queue, "Tags" and
        /// "Loaded Start Date" inputs are mapped; here the tag input is named "Tags", not "Tag
        /// Filter".
        /// </summary>
        RuleConvertResult GetReportData(in XAction xAction)
        {
            if (xAction.Resource.Action == "Get Report Data")
            {
                var item = DesignerItem.Create(contex.BlocksPalette, "OrchGetListTask", xAction.Stageid);

                var inputs = xAction.GetInputs();

                _setPropertyByParamName(item.Content.Properties[nameof(OrchGetListTaskWorkArg.QueueGuid)], xAction, "Queue Name", inputs);
                _setPropertyByParamName(item.Content.Properties[nameof(OrchGetListTaskWorkArg.FilterTags)], xAction, "Tags", inputs);
                _setPropertyByParamName(item.Content.Properties[nameof(OrchGetListTaskWorkArg.CreatedLater)], xAction, "Loaded Start Date", inputs);

                // The action is logged as unsupported, yet a block is still built and returned
                // below. Inputs not mapped here are not carried over.
                _unsupportedActionLogMessage(in xAction);
                // The map pairs each Blue Prism include-flag input name with the status text it
                // stands for. getStatus derives the status filter from the inputs and this map.
                // The exception flag adds both failure statuses.
                item.Content.Properties[nameof(OrchGetListTaskWorkArg.FilterTaskStatus)].Value = getStatus(inputs, new Dictionary<string, string>()
                {
                    ["Include unworked items?"] = "New",
                    ["Include deferred items?"] = "Postponed",
                    ["Include completed items?"] = "Success",
                    ["Include exception items?"] = "Failed (Application),Failed (Business)",
                });

                _setPropertyByParamName(item.Content.Properties[nameof(OrchGetListTaskWorkArg.ListTaskGuid)], xAction, "Item IDs", xAction.GetOutputs());

                return createResult(xAction, item);
            }
            return null;
        }

        /// <summary>
        /// Converts "Get Locked Items" into a list query filtered to "InProgress", the status
        /// standing for a locked item. No date or row limit is mapped for this action.
        /// </summary>
        RuleConvertResult GetLockedItems(in XAction xAction)
        {
            if (xAction.Resource.Action == "Get Locked Items")
            {
                var item = DesignerItem.Create(contex.BlocksPalette, "OrchGetListTask", xAction.Stageid);

                var inputs = xAction.GetInputs();

                _setPropertyByParamName(item.Content.Properties[nameof(OrchGetListTaskWorkArg.QueueGuid)], xAction, "Queue Name", inputs);
                _setPropertyByParamName(item.Content.Properties[nameof(OrchGetListTaskWorkArg.FilterTaskName)], xAction, "Key Filter", inputs);
                _setPropertyByParamName(item.Content.Properties[nameof(OrchGetListTaskWorkArg.FilterTags)], xAction, "Tags", inputs);

                item.Content.Properties[nameof(OrchGetListTaskWorkArg.FilterTaskStatus)].Value = "InProgress";

                _setPropertyByParamName(item.Content.Properties[nameof(OrchGetListTaskWorkArg.ListTaskGuid)], xAction, "Locked Items", xAction.GetOutputs());

                return createResult(xAction, item);
            }
            return null;
        }

        /// <summary>
        /// The block type comes from the SystemType_Blocks enum name rather than a string literal.
        /// Only the item id is mapped, as the task filter.
        /// </summary>
        RuleConvertResult DeleteItem(in XAction xAction)
        {
            if (xAction.Resource.Action == "Delete Item")
            {
                var item = DesignerItem.Create(contex.BlocksPalette, SystemType_Blocks.OrchRemoveTask.ToString(), xAction.Stageid);

                var inputs = xAction.GetInputs();

                _setPropertyByParamName(item.Content.Properties[nameof(OrchRemoveTaskWorkArg.FilterTaskGuid)], xAction, "Item ID", inputs);

                return createResult(xAction, item);
            }
            return null;
        }
        /// <summary>
        /// Reuses OrchSetTaskStatus but leaves Status unset. Only the task id and the new priority
        /// are copied from the inputs.
        /// </summary>
        RuleConvertResult SetPriority(in XAction xAction)
        {
            if (xAction.Resource.Action == "Set Priority")
            {
                var item = DesignerItem.Create(contex.BlocksPalette, "OrchSetTaskStatus", xAction.Stageid);

                var inputs = xAction.GetInputs();

                _setPropertyByParamName(item.Content.Properties[nameof(OrchSetTaskStatusWorkArg.TaskGuid)], xAction, "Item ID", inputs);
                _setPropertyByParamName(item.Content.Properties[nameof(OrchSetTaskStatusWorkArg.Priority)], xAction, "Priority", inputs);

                return createResult(xAction, item);
            }
            return null;
        }

        /// <summary>
        /// Converts "Untag Item" into an OrchRemoveTag block. The single "Tag" input fills TagNames
        /// for the task given by "Item ID".
        /// </summary>
        RuleConvertResult UntagItem(in XAction xAction)
        {
            if (xAction.Resource.Action == "Untag Item")
            {
                var item = DesignerItem.Create(contex.BlocksPalette, SystemType_Blocks.OrchRemoveTag.ToString(), xAction.Stageid);

                var inputs = xAction.GetInputs();

                _setPropertyByParamName(item.Content.Properties[nameof(OrchRemoveTagWorkArg.TaskGuid)], xAction, "Item ID", inputs);
                _setPropertyByParamName(item.Content.Properties[nameof(OrchRemoveTagWorkArg.TagNames)], xAction, "Tag", inputs);

                return createResult(xAction, item);
            }
            return null;
        }


        /// <summary>
        /// Answers "Is Item In Queue" with a list query on queue and key. The caller gets the
        /// matching item ids in "Item IDs" rather than a boolean.
        /// </summary>
        RuleConvertResult IsItemInQueue(in XAction xAction)
        {
            if (xAction.Resource.Action == "Is Item In Queue")
            {
                var item = DesignerItem.Create(contex.BlocksPalette, "OrchGetListTask", xAction.Stageid);
                var inputs = xAction.GetInputs();

                _setPropertyByParamName(item.Content.Properties[nameof(OrchGetListTaskWorkArg.QueueGuid)], xAction, "Queue Name", inputs);
                _setPropertyByParamName(item.Content.Properties[nameof(OrchGetListTaskWorkArg.FilterTaskName)], xAction, "Key", inputs);

                // "Include Terminated" expands to a wide comma-separated status list that also
                // covers statuses named by the other flags.
                item.Content.Properties[nameof(OrchGetListTaskWorkArg.FilterTaskStatus)].Value = getStatus(inputs, new Dictionary<string, string>()
                {
                    ["Include Pending"] = "New",
                    ["Include Deferred"] = "Postponed",
                    ["Include Completed"] = "Success",
                    ["Include Terminated"] = "Success,Failed (Application),Failed (Business),Postponed,Abandoned"
                });

                _setPropertyByParamName(item.Content.Properties[nameof(OrchGetListTaskWorkArg.ListTaskGuid)], xAction, "Item IDs", xAction.GetOutputs());

                return createResult(xAction, item);
            }
            return null;
        }
    }

    partial class LibEmail_v1Converter : IBOConverter<LibEmail_v1Converter>
    {

        /// <summary>
        /// Fills block properties from a Blue Prism collection passed as a parameter. The
        /// parameter's expression, such as "[MailOut]", names the collection. Brackets are replaced
        /// with spaces and trimmed, so "[Mail Data]" gives "Mail Data". Each property listed in
        /// sherpaProp is set only if the collection has a field of that name.
        /// </summary>
        [IWithConvertResultConverter.NonConvertMethod]
        private void setPropertyByBPColletionVariables(DesignerItem item, string BPCollectionName, in string sherpaProp, in IEnumerable<XParam> xParams)
        {
            XParam paramContainedProcessCollection = xParams.FirstOrDefault(x => x.Name == BPCollectionName);
            if (paramContainedProcessCollection != null)
            {
                var container_BP_Collection = paramContainedProcessCollection.Expression ?? "";
                // Skips null, empty and two-character expressions such as "[]", which cannot name
                // a collection.
                if (container_BP_Collection.Length > 2)
                {
                    container_BP_Collection = container_BP_Collection.Replace('[', ' ').Replace(']', ' ').Trim();
                    var containBPColVar = GetBPCollectionVar_ByName(container_BP_Collection,in paramContainedProcessCollection);
                   
                    // sherpaProp is a comma-separated list of property names. Each entry must
                    // match a property key exactly and a collection field ignoring case, because
                    // the field list is lower-cased.
                    var sherpaPropArr =  sherpaProp.Split(',');
                    
                    if (containBPColVar != null)
                    {
                        foreach ( var p in sherpaPropArr)
                        {
                            if (containBPColVar.Contains(p.ToLower())){
                                // Binds to the first row. For example, collection "Mail" and
                                // property "Subject" produce "$Mail.Rows[0].'Subject'".
                                item.Content.Properties[p].Value= $"${container_BP_Collection}.Rows[0].'{p}'";
                            }
                        }
                    }
                } 
            }
            return;
        }

        /// <summary>
        /// Returns the lower-cased field names of the collection stage named
        /// BluePrismCollectionName. It returns null if the stage is missing or has no fields, never
        /// an empty list.
        /// </summary>
        [IWithConvertResultConverter.NonConvertMethod]
        protected List<string>? GetBPCollectionVar_ByName(string BluePrismCollectionName, in XParam xParam)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // Reparses the parameter's whole owning document as an XmlDocument. JsonConvert can
            // then turn it into JSON, where attributes appear as "@"-prefixed keys such as
            // "@name".
            xmlDoc.LoadXml(xParam.Element.Document.ToString());
            string jsonText = JsonConvert.SerializeXmlNode(xmlDoc);
            var jsonObj = JsonConvert.DeserializeObject<Newtonsoft.Json.Linq.JToken>(jsonText);
            int count = 0;
            Newtonsoft.Json.Linq.JArray colVariables = null;
            List<string> listVariables = new List<string>();

            // Walks a fixed path through the exported release: release, contents, process,
            // process, stage; a single-process export starts at its own process. A single stage
            // serialises as an object rather than an array, and is read as an array of one.
            var stages = asArray((jsonObj["bpr:release"]?["bpr:contents"]?["process"] ?? jsonObj)["process"]?["stage"]);
            if (stages != null)
            {
                var collectionStage = stages.FirstOrDefault(x => (string)x["@name"] == BluePrismCollectionName);
                if (collectionStage != null)
                {
                    // Field names of the collection stage come from collectioninfo/field. A
                    // collection with exactly one field serialises as a single object, read the
                    // same way.
                    colVariables = asArray(collectionStage["collectioninfo"]["field"]);
                    if (colVariables != null)
                    {
                        count = colVariables.Count();
                    }
                }
            } 
            // A zero count covers both a missing stage and a stage without fields, and in either
            // case the caller receives null.
            if (count > 0)
            {
                for (int j = 0; j < count; j++)
                {
                    // Names are lower-cased so the caller's comparison with lower-cased property
                    // names ignores case.
                    listVariables.Add(colVariables[j]["@name"].ToString().ToLower());
                }
                return listVariables;
            }
            else return null;
        }

        /// <summary>
        /// Normalises the JSON form of a repeated XML element. A single JObject becomes a
        /// one-element JArray, an array is returned as is, and null stays null. Any other token
        /// type makes the cast throw.
        /// </summary>
        private static Newtonsoft.Json.Linq.JArray asArray(Newtonsoft.Json.Linq.JToken token)
            => token is Newtonsoft.Json.Linq.JObject single ? new Newtonsoft.Json.Linq.JArray(single) : (Newtonsoft.Json.Linq.JArray)token;

        /// <summary>
        /// Converts "Send" into the email block. Recipient, subject and similar fields come from
        /// the "MailOut" collection's first row, while Tag and DeferUntil come from plain inputs.
        /// </summary>
        RuleConvertResult Send(in XAction xAction)
        {
            if (xAction.Resource.Action == "Send")
            {
                var item = DesignerItem.Create(contex.BlocksPalette, "MyBlock794a0d8ad10c47778213fdb183457a9e"
                    , xAction.Stageid);
                var inputs = xAction.GetInputs();
                // Collection fields are written first. A later _setPropertyByParamName call on the
                // same property would replace them.
                setPropertyByBPColletionVariables(item, "MailOut", sendFromRpaBot, inputs);

                _setPropertyByParamName(item.Content.Properties[nameof(EmailWorkArgs.Tag)], xAction, "Tag", inputs);
                _setPropertyByParamName(item.Content.Properties[nameof(EmailWorkArgs.DeferUntil)], xAction, "Defer Until", inputs);

                return createResult(xAction, item);
            }
            return null;
        }

        /// <summary>
        /// Same email block as Send, but every field comes from its own input. Parameter names have
        /// no spaces here ("DeferUntil"), unlike the "Defer Until" name used by Send.
        /// </summary>
        RuleConvertResult SendWithoutCollection(in XAction xAction)
        {
            if (xAction.Resource.Action == "Send (without collection)")
            {
                var item = DesignerItem.Create(contex.BlocksPalette, "MyBlock794a0d8ad10c47778213fdb183457a9e"
                    , xAction.Stageid);
                var inputs = xAction.GetInputs();

                _setPropertyByParamName(item.Content.Properties[nameof(EmailWorkArgs.Tag)], xAction, "Tag", inputs);
                _setPropertyByParamName(item.Content.Properties[nameof(EmailWorkArgs.SendTo)], xAction, "SendTo", inputs);
                _setPropertyByParamName(item.Content.Properties[nameof(EmailWorkArgs.Subject)], xAction, "Subject", inputs);
                _setPropertyByParamName(item.Content.Properties[nameof(EmailWorkArgs.MessageBody)], xAction, "MessageBody", inputs);
                _setPropertyByParamName(item.Content.Properties[nameof(EmailWorkArgs.Attachments)], xAction, "Attachments", inputs);
                _setPropertyByParamName(item.Content.Properties[nameof(EmailWorkArgs.DeferUntil)], xAction, "DeferUntil", inputs);

                return createResult(xAction, item);
            }
            return null;
        }

    }
}
