/*
 * Serves as the base for every stage rule. Convert wraps a subclass's _convert with a cancellation
 * check, statistics counting, the convert policy and error handling, so subclasses only build
 * blocks.
 */
using BluePrismCnv.Business.BluePrism.Models;
using BluePrismCnv.Business.Sherpa;
using Helpers;
using System;
using SherpaCore;
using SherpaCore.Models;

namespace BluePrismCnv.Business.ConvertRules
{
	internal abstract class Rule<T> : RuleBase where T : IStageConvertRule
	{
		public static string Id => typeof(T).Name.TrimEnd("Rule");

		/// <summary>
		/// This raises the given ArgumentException when IsMatch rejects the stage, so it must run
		/// before any cast.
		/// </summary>
		protected void _checkIsRuleMatched(in XStage xStage)
		{
			Should.True(IsMatch(xStage), new ArgumentException($"Block '{nameof(XStage.Type)}' is not matched in '{typeof(T).Name}' rule."));
		}


		/// <summary>
		/// The method is sealed so that the wrapping steps below cannot be bypassed by a subclass.
		/// </summary>
		public sealed override RuleConvertResult Convert(in XStage xStage, ConvertContext context)
		{
			try
			{
				context.Cancellation.Check();

				RuleConvertResult ruleConvertResult = _convert(xStage, context);

				// Skipped results and empty results are left out of the statistics.
				if (ruleConvertResult.Status != ConvertStatusEm.Skip && ruleConvertResult is not EmptyConvertResult)
					context.Statistics.Add(xStage, ruleConvertResult.Status);

				// For a multiple result, the policy is applied to each inner head item rather than
				// to the wrapper's own HeadItem.
				if (ruleConvertResult is MultipleConvertResult multipleConvertResult)
				{
					foreach (RuleConvertResult itemResult in multipleConvertResult.Results)
						context.ConvertPolicy.ApplyTo(itemResult.HeadItem, context);
				}
				else
					context.ConvertPolicy.ApplyTo(ruleConvertResult.HeadItem, context);
				return ruleConvertResult;
			}
			catch (OperationCanceledException)
			{
				// Cancellation is rethrown so that it stops the whole run instead of being
				// recorded as a failure of this stage.
				throw;
			}
			catch (Exception exc)
			{
				// Any other failure is counted, logged with the stage id, the exception type and
				// its message, and then replaced by a to-do result so that conversion can go on.
				context.Statistics.Add(xStage, ConvertStatusEm.Exception);
				string mess = xStage.Stageid + exc.GetType().Name + "(" + exc.Message + ")";
				context.AddMessageToLogWithHead(MsgLevelEm.Error, xStage, mess);

				return ToDoConvertResult.CreateWhenConvertException(xStage, context, $"{mess}:");
			}
		}


	}
}
