/*
 * Converts Blue Prism credential and work-queue business-object actions into designer blocks, one
 * method per action name. Each action method compares xAction.Resource.Action with its own literal
 * and returns null on a mismatch. On a match it creates a palette block tied to the stage id,
 * copies mapped input and output parameters onto block properties by parameter name, and wraps the
 * block with createResult. Credentials "Get" differs: it can emit a second Assign block, so it
 * links the two results itself and returns them together. Helpers carrying NonConvertMethod are
 * marked apart from these action methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SherpaCore;
using SherpaCore.Models;
using BluePrismCnv.Business.BluePrism.Models;
using BluePrismCnv.Business.Sherpa;

namespace BluePrismCnv.Business.ConvertRules;

partial class ActionRule : WithArgumentsRule<ActionRule>, IWithConvertResultConverter, IExConverters
{
    /// <summary>
    /// Handles actions of the credentials object, whose type name goes to the base constructor
    /// along with the shared context.
    /// </summary>
    private class CredentialsActionsConverter: IBOConverter<CredentialsActionsConverter>
    {
        public CredentialsActionsConverter(in ConvertContext contex) : base("Blueprism.AutomateProcessCore.clsCredentialsActions", contex) { }
        /// <summary>
        /// Produces a credentials-asset block, plus an Assign block when the action maps an "Expiry
        /// Date" output.
        /// </summary>
        private RuleConvertResult Get( in XAction xAction )
        {   
            if ( xAction.Resource.Action == "Get")
            {
                var outputParams = xAction.GetOutputs();
                // The expiry target is looked up among outputs; blank or whitespace means nothing
                // is mapped, and no Assign block is made.
                var expiryDateTarget = _getPropertyByParamName( in xAction, "Expiry Date", in outputParams );
                RuleConvertResult expiryAssignResult=null;
                if ( !string.IsNullOrWhiteSpace(expiryDateTarget) )
                {   
                    // The Assign block is created before the credentials block so that its ID
                    // already exists when the credentials block's successor is chosen.
                    var assignItem = DesignerItem.Create( contex.BlocksPalette, "Assign" );
                    IExConverters.setPropertyFromExpression( assignItem.Content.Properties["Variable1"], expiryDateTarget, contex, xAction );
                    // The expiry value is a PowerShell expression that evaluates to the current
                    // date plus one year.
                    assignItem.Content.Properties["Expression1"]. Value = "(Get-Date).AddYears(1)";
                    assignItem.Content.DisplayName = $"Assign 'Expiry Date'";
                    // The Assign result continues to the action's original NextId and is marked
                    // Skip.
                    expiryAssignResult = new RuleConvertResult()
                    {
                        HeadItem = assignItem,
                        SubsheetId = xAction.Subsheet.SubsheetId,
                        NextId = xAction.NextId,
                        Status = ConvertStatusEm.Skip
                    };
                }
                // Chaining: with an Assign block, the flow is credentials block, then Assign, then
                // xAction.NextId. Without one, the credentials block goes straight to
                // xAction.NextId.
                var credentialsResult = getCredentialsAsset( xAction, expiryAssignResult?.HeadItem?.ID ?? xAction.NextId );
                // With no expiry mapping, the single credentials result is returned with status
                // Ok.
                if ( expiryAssignResult == null ) return credentialsResult;
                // Both results are returned together, with the credentials result first, under an
                // overall Skip status.
                return new MultipleConvertResult()
                {
                    Results = [ credentialsResult, expiryAssignResult],
                    Status = ConvertStatusEm.Skip,
                };
            }
            return null;
        }

        /// <summary>
        /// Reads one property of a credential as a text asset whose key is built from the
        /// credential name and the property name.
        /// </summary>
        private RuleConvertResult GetProperty( in XAction xAction )
        {   
            if ( xAction.Resource.Action == "Get Property")
            {
                var designerItem = DesignerItem.Create( contex.BlocksPalette, "OrchGetTextAsset", xAction.Stageid );
                var inputParams = xAction.GetInputs();
                var credentialsName = _getPropertyByParamName( in xAction, "Credentials Name", in inputParams );
                // Both inputs are turned into expressions so they can be spliced into the asset
                // key expression below.
                var credentialsNameConv = IExConverters.convertExpression( in credentialsName, in contex, xAction);
                var propName = _getPropertyByParamName( in xAction, "Property Name", in inputParams );
                var propNameConv = IExConverters.convertExpression( in propName, in contex, xAction);
                // The key is built as an expression, not a literal. For example, converted inputs
                // A and B give the text A + ":" + B.
                designerItem.Content.Properties["AssetGuid"].Value = $"{credentialsNameConv} + \":\" + {propNameConv}";
                // The text asset's Result receives whatever variable the action maps to its
                // "Property Value" output.
                _setPropertyByParamName( designerItem.Content.Properties["Result"], in xAction, "Property Value", xAction.GetOutputs() );
                return IWithConvertResultConverter.ToConvertResultConverter.createResult( in xAction, in designerItem);
            }
            return null;
        }

        /// <summary>
        /// Builds the credentials-asset block. It is called from Get, and nextId lets that caller
        /// insert an Assign block after it.
        /// </summary>
        [IWithConvertResultConverter.NonConvertMethod]
        private RuleConvertResult getCredentialsAsset( in XAction xAction, in Guid? nextId )
        {
            var designerItem = DesignerItem.Create( contex.BlocksPalette, "OrchGetCredentialsAsset", xAction.Stageid );
            var inputParams = xAction.GetInputs();
            // The credentials name input becomes the AssetGuid. The Username and Password outputs
            // map to the block's matching properties.
            _setPropertyByParamName( designerItem.Content.Properties["AssetGuid"], in xAction, "Credentials Name", in inputParams );
            var outputParams = xAction.GetOutputs();
            _setPropertyByParamName( designerItem.Content.Properties["Username"], in xAction, "Username", in outputParams );
            _setPropertyByParamName( designerItem.Content.Properties["Password"], in xAction, "Password", in outputParams );
            // The block keeps its default display name unless the stage has a non-empty name.
            if ( !string.IsNullOrEmpty( xAction.Name ) )
            {
                designerItem.Content.DisplayName = xAction.Name;
            }
            return new RuleConvertResult()
            {
                HeadItem = designerItem,
                SubsheetId = xAction.Subsheet.SubsheetId,
                NextId = nextId,
                Status = ConvertStatusEm.Ok,
            };
        }
    }

    private partial class WorkQueuesConverter : IBOConverter<WorkQueuesConverter>
    {
        /// <summary>
        /// Handles actions of the work-queues object. Queue items become tasks, and item statuses
        /// become task statuses.
        /// </summary>
        public WorkQueuesConverter(in ConvertContext contex) : base("Blueprism.AutomateProcessCore.clsWorkQueuesActions", contex) { }
        /// <summary>
        /// Joins, with commas, the values of statusMap entries whose same-named parameter has an
        /// expression equal to "true", ignoring case. For map {"A"→"x","B"→"y"} with A="True" and
        /// B="false", the result is "x". A null expression counts as false. Single throws if a map
        /// key matches zero parameters or more than one.
        /// </summary>
        static string getStatus( IEnumerable<XParam> xParams, in IReadOnlyDictionary<string,string> statusMap ) 
        => string.Join(  ",", 
                statusMap.Where( kv => xParams.Single( x => x.Name == kv.Key ).Expression?.ToLower()=="true")
                .Select( kv => kv.Value));
            
        /// <summary>
        /// Logs a warning under the System stage naming the object and action, for actions that
        /// need manual handling.
        /// </summary>
        [IWithConvertResultConverter.NonConvertMethod]
        private void _unsupportedActionLogMessage( in XAction xAction )
        {
            contex.AddMessageToLogWithHead( MsgLevelEm.warning, xAction, $"The '{xAction.Resource.Object}::{xAction.Resource.Action}' action is unsupported (manual processing is required).",  StageEm.System );
        }

        /// <summary>
        /// Tagging maps "Item ID" to the task and "Tag" to the tag names.
        /// </summary>
        private RuleConvertResult TagItem(in XAction xAction)
        {   
            if ( xAction.Resource.Action=="Tag Item")
            {
                var designerItem = DesignerItem.Create( contex.BlocksPalette, "OrchAddTag", xAction.Stageid );
                var inputParams = xAction.GetInputs();
                _setPropertyByParamName( designerItem.Content.Properties["TaskGuid"], in xAction, "Item ID", in inputParams );
                _setPropertyByParamName( designerItem.Content.Properties["TagNames"], in xAction, "Tag", in inputParams );
                return IWithConvertResultConverter.ToConvertResultConverter.createResult( in xAction, in designerItem);
            }
            return null;
        }
        /// <summary>
        /// Adds queue items from a data table. ParametersType is fixed to "DataTable" to match the
        /// "Data" input. The created IDs go to the "Item IDs" output.
        /// </summary>
        private RuleConvertResult AddToQueue(in XAction xAction)
        {   
            if ( xAction.Resource.Action=="Add To Queue")
            {
                var designerItem = DesignerItem.Create( contex.BlocksPalette, "OrchCreateTaskFromTable", xAction.Stageid );
                var inputParams = xAction.GetInputs();
                _setPropertyByParamName( designerItem.Content.Properties["QueueGuid"], in xAction, "Queue Name", in inputParams );
                _setPropertyByParamName( designerItem.Content.Properties["TableParameters"], in xAction, "Data", in inputParams );
                _setPropertyByParamName( designerItem.Content.Properties["PostponedTo"], in xAction, "Defer Until", in inputParams );
                _setPropertyByParamName( designerItem.Content.Properties["Priority"], in xAction, "Priority", in inputParams );
                _setPropertyByParamName( designerItem.Content.Properties["TagNames"], in xAction, "Tags", in inputParams );
                designerItem.Content.Properties["ParametersType"].Value = "DataTable";
                var outputParams = xAction.GetOutputs();
                _setPropertyByParamName( designerItem.Content.Properties["ListTaskGuid"], in xAction, "Item IDs", outputParams );
                return IWithConvertResultConverter.ToConvertResultConverter.createResult( in xAction, in designerItem);                
            }
            return null;
        }
        /// <summary>
        /// Marks the item as failed with the literal status "Failed (Application)". The exception
        /// reason becomes the task comment.
        /// </summary>
        private RuleConvertResult MarkException(in XAction xAction)
        {   
            if ( xAction.Resource.Action=="Mark Exception")
            {
                var designerItem = DesignerItem.Create( contex.BlocksPalette, "OrchSetTaskStatus", xAction.Stageid );
                var inputParams = xAction.GetInputs();
                _setPropertyByParamName( designerItem.Content.Properties["TaskGuid"], in xAction, "Item ID", in inputParams );
                designerItem.Content.Properties["Status"].Value = "Failed (Application)";
                _setPropertyByParamName( designerItem.Content.Properties["Comment"], in xAction, "Exception Reason", in inputParams );
                return IWithConvertResultConverter.ToConvertResultConverter.createResult( in xAction, in designerItem);
            }
            return null;
        }
        /// <summary>
        /// Marks the item as done. Only the item ID is read, and the status is fixed to "Success".
        /// </summary>
        private RuleConvertResult MarkCompleted(in XAction xAction)
        {
            if ( xAction.Resource.Action=="Mark Completed")
            {
                var designerItem = DesignerItem.Create( contex.BlocksPalette, "OrchSetTaskStatus", xAction.Stageid );
                var inputParams = xAction.GetInputs();
                _setPropertyByParamName( designerItem.Content.Properties["TaskGuid"], in xAction, "Item ID", in inputParams );
                designerItem.Content.Properties["Status"].Value = "Success";
                return IWithConvertResultConverter.ToConvertResultConverter.createResult( in xAction, in designerItem);
            }
            return null;
        }        
        /// <summary>
        /// Fetches the next queue item. The status filter is fixed to "New" and MarkInProgress to
        /// "True", so the fetched task is also marked in progress. Key and tag filters come from
        /// the inputs.
        /// </summary>
        private RuleConvertResult GetNextItem(in XAction xAction)
        {
            if ( xAction.Resource.Action=="Get Next Item")
            {
                var designerItem = DesignerItem.Create( contex.BlocksPalette, "OrchGetLastTask", xAction.Stageid );
                var inputParams = xAction.GetInputs();
                _setPropertyByParamName( designerItem.Content.Properties["QueueGuid"], in xAction, "Queue Name", in inputParams );
                designerItem.Content.Properties["FilterTaskStatus"].Value = "New";
                designerItem.Content.Properties["MarkInProgress"].Value = "True";
                _setPropertyByParamName( designerItem.Content.Properties["FilterTaskName"], in xAction, "Key Filter", in inputParams );
                _setPropertyByParamName( designerItem.Content.Properties["FilterTags"], in xAction, "Tag Filter", in inputParams );
                var outputParams = xAction.GetOutputs();
                // The fetched task's ID and data flow out through the "Item ID" and "Data"
                // outputs.
                _setPropertyByParamName( designerItem.Content.Properties["TaskGuid"], in xAction, "Item ID", outputParams );
                _setPropertyByParamName( designerItem.Content.Properties["Parameters"], in xAction, "Data", outputParams );
                return IWithConvertResultConverter.ToConvertResultConverter.createResult( in xAction, in designerItem);
            }
            return null;
        }
        /// <summary>
        /// Reads one item's fields into the variables mapped to its outputs. Each output goes to a
        /// ResultTask* property.
        /// </summary>
        private RuleConvertResult GetItemData( in XAction xAction)
        {   
            if ( xAction.Resource.Action == "Get Item Data")
            {
                var designerItem = DesignerItem.Create( contex.BlocksPalette, "OrchGetTask", xAction.Stageid );
                var inputParams = xAction.GetInputs();
                _setPropertyByParamName( designerItem.Content.Properties["TaskGuid"], in xAction, "Item ID", in inputParams );
                var outputParams = xAction.GetOutputs();
                // Replaces a null or empty value with the literal "$__". It is applied to every
                // output here except the Completed and Exception DateTime pair below.
                Func<string, string> getVal = static (v) => string.IsNullOrEmpty(v) ? "$__" : v;
                _setPropertyByParamName( designerItem.Content.Properties["ResultTaskName"], in xAction, "Key", outputParams, getVal );
                _setPropertyByParamName( designerItem.Content.Properties["ResultTaskPriority"], in xAction, "Priority", outputParams, getVal );
                _setPropertyByParamName( designerItem.Content.Properties["ResultTaskStatus"], in xAction, "Status", outputParams, getVal );
                _setPropertyByParamName( designerItem.Content.Properties["ResultTaskRetries"], in xAction, "Attempts", outputParams, getVal );
                _setPropertyByParamName( designerItem.Content.Properties["ResultTaskCreated"], in xAction, "Loaded DateTime", outputParams, getVal );
                _setPropertyByParamName( designerItem.Content.Properties["ResultTaskUpdated"], in xAction, "Deferred DateTime", outputParams, getVal );
                // These three datetime outputs all write to the same ResultTaskUpdated property,
                // one after another; the last two only when mapped, so an unmapped one keeps it.
                _setPropertyByParamName( designerItem.Content.Properties["ResultTaskUpdated"], in xAction, "Completed DateTime", outputParams );
                _setPropertyByParamName( designerItem.Content.Properties["ResultTaskUpdated"], in xAction, "Exception DateTime", outputParams );
                _setPropertyByParamName( designerItem.Content.Properties["ResultTaskTags"], in xAction, "Tags", outputParams, getVal );
                _setPropertyByParamName( designerItem.Content.Properties["ResultTaskParameters"], in xAction, "Data", outputParams, getVal );
                return IWithConvertResultConverter.ToConvertResultConverter.createResult( in xAction, in designerItem);
            }
            return null;
        }
        /// <summary>
        /// The "Status" input is written to the task Comment. The block's Status property is left
        /// untouched.
        /// </summary>
        private RuleConvertResult UpdateStatus( in XAction xAction )
        {
            if ( xAction.Resource.Action=="Update Status")
            {
                var designerItem = DesignerItem.Create( contex.BlocksPalette, "OrchSetTaskStatus", xAction.Stageid );
                var inputParams = xAction.GetInputs();
                _setPropertyByParamName( designerItem.Content.Properties["TaskGuid"], in xAction, "Item ID", in inputParams );
                _setPropertyByParamName( designerItem.Content.Properties["Comment"], in xAction, "Status", in inputParams );
                return IWithConvertResultConverter.ToConvertResultConverter.createResult( in xAction, in designerItem);
            }
            return null;
        }    
        /// <summary>
        /// Lists items from a queue, restricted to status "New", with key and tag filters, a count
        /// limit and an offset taken from the inputs.
        /// </summary>
        private RuleConvertResult GetPendingItems(in XAction xAction)
        {
            if ( xAction.Resource.Action=="Get Pending Items")
            {
                var designerItem = DesignerItem.Create( contex.BlocksPalette, "OrchGetListTask", xAction.Stageid );
                var inputParams = xAction.GetInputs();
                _setPropertyByParamName( designerItem.Content.Properties["QueueGuid"], in xAction, "Queue Name", in inputParams );
                _setPropertyByParamName( designerItem.Content.Properties["FilterTaskName"], in xAction, "Key Filter", in inputParams );
                _setPropertyByParamName( designerItem.Content.Properties["FilterTags"], in xAction, "Tag Filter", in inputParams );
                // A blank or whitespace "Maximum" becomes the PowerShell expression
                // [int]::MaxValue. For example, an empty input yields no practical limit, while
                // "10" passes through unchanged.
                _setPropertyByParamName( designerItem.Content.Properties["FilterMaxCount"], in xAction, "Maximum", in inputParams
                    , (maximum) => string.IsNullOrWhiteSpace(maximum) ? "[int]::MaxValue": maximum ); // Default if Empty
                _setPropertyByParamName( designerItem.Content.Properties["FilterTaskOffset"], in xAction, "Skip", in inputParams );
                designerItem.Content.Properties["FilterTaskStatus"].Value = "New";
                var outputParams = xAction.GetOutputs();
                // The matching items' IDs go to the "Pending Items" output.
                _setPropertyByParamName( designerItem.Content.Properties["ListTaskGuid"], in xAction, "Pending Items", outputParams );
                return IWithConvertResultConverter.ToConvertResultConverter.createResult( in xAction, in designerItem);
            }
            return null;
        }
        /// <summary>
        /// Unlocking sets the item's status back to "New", returning it to the state that Get Next
        /// Item and Get Pending Items filter on.
        /// </summary>
        private RuleConvertResult UnlockItem( in XAction xAction )
        {   
            if ( xAction.Resource.Action == "Unlock Item")
            {
                var designerItem = DesignerItem.Create( contex.BlocksPalette, "OrchSetTaskStatus", xAction.Stageid );
                var inputParams = xAction.GetInputs();
                _setPropertyByParamName( designerItem.Content.Properties["TaskGuid"], in xAction, "Item ID", in inputParams );
                designerItem.Content.Properties["Status"].Value = "New";
                return IWithConvertResultConverter.ToConvertResultConverter.createResult( in xAction, in designerItem);
            }
            return null;
        }
        /// <summary>
        /// Sets item data through the same set-status block. Only TaskGuid and Parameters are
        /// filled, and no Status value is assigned.
        /// </summary>
        private RuleConvertResult SetData( in XAction xAction )
        {   
            if ( xAction.Resource.Action == "Set Data")
            {
                var designerItem = DesignerItem.Create( contex.BlocksPalette, "OrchSetTaskStatus", xAction.Stageid );
                var inputParams = xAction.GetInputs();
                _setPropertyByParamName( designerItem.Content.Properties["TaskGuid"], in xAction, "Item ID", in inputParams );
                _setPropertyByParamName( designerItem.Content.Properties["Parameters"], in xAction, "Data", in inputParams );
                return IWithConvertResultConverter.ToConvertResultConverter.createResult( in xAction, in designerItem);
            }
            return null;
        }
    }
}
