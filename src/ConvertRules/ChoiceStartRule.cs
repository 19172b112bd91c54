/*
 * Turns a multi-branch choice stage into a chain of "IfCondition" blocks, one per choice in order,
 * which are returned together as a MultipleConvertResult. Each block goes to its choice's OnTrueId
 * when true. When false it falls through to the next choice's block, and the last block falls
 * through to the stage's NextId.
 */
using BluePrismCnv.Business.BluePrism.Models;
using Helpers;
using SherpaCore;
using SherpaCore.Models;
using System;
using System.Collections.Generic;
using System.Linq;


namespace BluePrismCnv.Business.ConvertRules
{
	/// <summary>
	/// Правило для конвертации стадии 'ChoiceStart' в блок 'If'.
	/// </summary>
	internal class ChoiceStartRule : Rule<ChoiceStartRule>
	{
		protected override RuleConvertResult _convert(XStage xStage, ConvertContext contex)
		{
			Should.True(() => xStage is XChoiceStart);
			XChoiceStart xChoiceStart = (XChoiceStart)xStage;

			List<IfConvertResult> choiceIfBlocks = new List<IfConvertResult>();
			foreach (XChoice choice in xChoiceStart.Choices)
			{
				// Only the first block takes the stage id, so links aimed at the stage land on the
				// head of the chain. No id is passed here for the other blocks.
				var ifItemBlock = DesignerItem.Create(contex.BlocksPalette, "IfCondition", choice == xChoiceStart.Choices.First() ? xStage.Stageid : (Guid?)null);

				ifItemBlock.Content.DisplayName = choice.Name;
				// Names longer than 40 characters are also kept in full as the block description.
				if (choice.Name.Length > 40)
				{
					ifItemBlock.Description = choice.Name;
				}
				var prConditon = ifItemBlock.Content.Properties["Condition"];
				IExConverters.setPropertyFromExpression(prConditon, choice.Expression, in contex, xStage, null);

				var ifResult = new IfConvertResult
				{
					HeadItem = ifItemBlock,
					SubsheetId = xStage.Subsheet.SubsheetId,
					OnTrueId = choice.OnTrueId,
					OnFalseId = choice == xChoiceStart.Choices.Last() ? xChoiceStart.NextId : null
				};

				if (choice == xChoiceStart.Choices.First())
					_setDisplayName(ifResult, xStage);

				choiceIfBlocks.Add(ifResult);
			}
			// Example: choices A, B and C give A.OnFalseId = B's id and B.OnFalseId = C's id,
			// while C keeps the stage's NextId. Entries are replaced with copies made by `with`.
			for (int i = 0; i < choiceIfBlocks.Count - 1; i++)
			{
				choiceIfBlocks[i] = choiceIfBlocks[i] with
				{
					OnFalseId = choiceIfBlocks[i + 1].HeadItem.ID
				};
			}
			return new MultipleConvertResult()
			{
				Results = choiceIfBlocks
			};
		}
	}
}
