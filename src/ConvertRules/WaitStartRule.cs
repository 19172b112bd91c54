/*
 * Converts a wait stage. With no choices it becomes a "Delay" block of Timeout seconds. Otherwise
 * the choices are split into groups of at most maxChoices, and getSelect turns each group into a
 * "ParallelSelect" block together with one assert block per choice. The select blocks are chained
 * so that each one's NextId is the next group's select, and the last one's NextId is the stage's
 * NextId. Only the first select keeps the stage id.
 */
using BluePrismCnv.Business.BluePrism.Models;
using Helpers;
using SherpaCore;
using SherpaCore.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using BluePrismCnv.Business.BluePrism;
using DateTime = System.DateTime;


namespace BluePrismCnv.Business.ConvertRules
{
	/// <summary>
	/// Правило для конвертации стадии 'WaitStart' в блок 'ParallelSelect'.
	/// </summary>
	internal class WaitStartRule : Rule<WaitStartRule>
	{
		/// <summary>
		/// This is the upper limit on choices per ParallelSelect block.
		/// </summary>
		const int maxChoices = 5;

		protected override RuleConvertResult _convert(XStage xStage, ConvertContext contex)
		{
			Should.True(() => xStage is XWaitStart);
			XWaitStart xWaitStart = (XWaitStart)xStage;

			if (xWaitStart.Choices.Count() == 0)
			{
				var waitBlock = DesignerItem.Create(contex.BlocksPalette, "Delay", xWaitStart.Stageid);
				var prTime = waitBlock.Content.Properties["Time"];
				IExConverters.setPropertyFromExpression(prTime, xWaitStart.Timeout, in contex, xWaitStart);
				waitBlock.Content.Properties["Units"].Value = "Seconds";
				return new RuleConvertResult
				{
					HeadItem = waitBlock,
					SubsheetId = xWaitStart.Subsheet.SubsheetId,
					NextId = xWaitStart.NextId
				};
			}
			else
			{
				// This computes the number of groups by rounding up. For example, 12 choices give
				// 12/5 = 2 with remainder 2, so 3 blocks; 10 choices give exactly 2; 3 choices
				// give 0, which is raised to 1.
				int selectBlockCount = xWaitStart.Choices.Count() / maxChoices;
				if (selectBlockCount <= 0)
				{
					selectBlockCount = 1;
				}
				else
				{
					selectBlockCount = xWaitStart.Choices.Count() % maxChoices == 0 ? selectBlockCount : (selectBlockCount + 1);
				}
				List<RuleConvertResult> results = new List<RuleConvertResult>();
				// Groups are built from last to first so that each select can point at the one
				// built just before it. With 3 groups, idx 2 (choices 10 and 11) links to NextId,
				// idx 1 links to group 2's select, and idx 0 takes the stage id and links to group
				// 1's select.
				for (int idx = selectBlockCount - 1; idx >= 0; idx--)
				{
					var waitResult = getSelect(xWaitStart, xWaitStart.Choices.Skip(idx * maxChoices).Take(maxChoices),
						idx == 0 ? xWaitStart.Stageid : null,
						idx == selectBlockCount - 1 ? xWaitStart.NextId : results.Last().HeadItem.ID, contex);
					// The choices are added before their select, which keeps results.Last()
					// pointing at the select for the next iteration.
					results.AddRange(waitResult.Choices);
					results.Add(waitResult);
				}
				return new MultipleConvertResult
				{
					Results = results
				};
			}
		}

		/// <summary>
		/// Builds one select block that takes the stage's Timeout as its WaitTime, plus one assert
		/// block per choice in xChoices. Each choice's result continues at that choice's OnTrueId,
		/// and the select's NextId is nextId.
		/// </summary>
		internal static WaitStartResult getSelect(in XWaitStart xWaitStart, in IEnumerable<XWaitChoice> xChoices, in Guid? id, in Guid? nextId, in ConvertContext contex)
		{
			var waitParallelSelectBlock = DesignerItem.Create(contex.BlocksPalette, "ParallelSelect", id);
			waitParallelSelectBlock.Content.Properties["WaitTime"].Value = xWaitStart.Timeout;
			List<RuleConvertResult> waitChoiceBlocks = new List<RuleConvertResult>();
			foreach (XWaitChoice choice in xChoices)
			{
				DesignerItem waitChoiceBlock = null;
				// The name of the wait element's first parameter decides the block type and the
				// attribute to compare. The web identifiers map to "AssertElementInternet" and the
				// other listed identifiers map to "AssertElement".
				var idntType = choice.WaitElement?.Parameters?.FirstOrDefault()?.Name;
				string choiceParameterName = null;
				if (idntType == IdentifierTypesEm.wXPath)
				{
					waitChoiceBlock = DesignerItem.Create(contex.BlocksPalette, "AssertElementInternet");
					choiceParameterName = "XPath";
				}
				else if (idntType == IdentifierTypesEm.WindowText)
				{
					waitChoiceBlock = DesignerItem.Create(contex.BlocksPalette, "AssertElement");
					choiceParameterName = "Text";
				}
				else if (idntType is IdentifierTypesEm.WindowClass or
					IdentifierTypesEm.AccClass or
					IdentifierTypesEm.JClass)
				{
					waitChoiceBlock = DesignerItem.Create(contex.BlocksPalette, "AssertElement");
					// The three class identifiers use their own text as the attribute name.
					choiceParameterName = $"{idntType}";
				}
				else if (idntType == IdentifierTypesEm.uName)
				{
					waitChoiceBlock = DesignerItem.Create(contex.BlocksPalette, "AssertElement");
					choiceParameterName = "Name";
				}
				else if (idntType == IdentifierTypesEm.MatchIndex)
				{
					waitChoiceBlock = DesignerItem.Create(contex.BlocksPalette, "AssertElement");
					choiceParameterName = "Index";
				}
				else if (idntType == IdentifierTypesEm.wId)
				{
					waitChoiceBlock = DesignerItem.Create(contex.BlocksPalette, "AssertElementInternet");
					choiceParameterName = "ID";
				}
				else if (idntType == IdentifierTypesEm.wInnerText)
				{
					waitChoiceBlock = DesignerItem.Create(contex.BlocksPalette, "AssertElementInternet");
					choiceParameterName = "InnerText";
				}
				else if (idntType == IdentifierTypesEm.AncestorsText)
				{
					waitChoiceBlock = DesignerItem.Create(contex.BlocksPalette, "AssertElementInternet");
					choiceParameterName = "ParentText";
				}

				// An identifier that is missing or not listed falls back to "AssertElement" with
				// no attribute set.
				if (waitChoiceBlock == null)
				{
					waitChoiceBlock = DesignerItem.Create(contex.BlocksPalette, "AssertElement");
				}
				// By default the condition is the choice condition's Id. A mapped identifier
				// replaces it with "CheckAttribute" and sets CompareValue from the parameter's
				// expression, or to "" when there is none.
				var waitChoiceExpressoin = $"{choice.Condition.Id}";
				if (idntType != null && choiceParameterName != null)
				{
					waitChoiceExpressoin = "CheckAttribute";
					waitChoiceBlock.Content.Properties["CompareValue"].Value = choice.WaitElement?.Parameters?.FirstOrDefault()?.Expression ?? "";
					waitChoiceBlock.Content.Properties["Attribute"].Value = choiceParameterName;
				}
				if (choice.WaitElement != null)
				{
					// A wait element without an app element only produces a warning, and the block
					// gets no Selector.
					if (choice.WaitElement.AppElement == null)
					{
						contex.AddMessageToLogWithHead(MsgLevelEm.Warning, xWaitStart, $"Not found the element for the Choice ({choice.Name}) of WaitStart ({xWaitStart.Stageid}).");
					}
					else
					{
						var selector = IExConverters.selectorConverter.Convert(choice.WaitElement.AppElement.AttributesXml, choice.WaitElement.AppElement.Application.AppTypeInfoXml);
						waitChoiceBlock.Content.Properties["Selector"].Value = selector;
					}
				}

				// The reply is stored with a "$" prefix.
				waitChoiceBlock.Content.Properties["CompareReply"].Value = $"${choice.Reply}";
				waitChoiceBlock.Content.Properties["CompareType"].Value = choice.CompareType.ToString();
				waitChoiceBlock.Content.Properties["Сondition"].Value = waitChoiceExpressoin;
				// Each assert gets a WaitTime of "1", while the enclosing select carries the
				// stage's overall timeout.
				waitChoiceBlock.Content.Properties["WaitTime"].Value = "1";
				waitChoiceBlock.Content.DisplayName = choice.Name;
				waitChoiceBlocks.Add(new RuleConvertResult
				{
					HeadItem = waitChoiceBlock,
					SubsheetId = xWaitStart.Subsheet.SubsheetId,
					NextId = choice.OnTrueId
				});
			}

			return new WaitStartResult
			{
				Choices = waitChoiceBlocks,
				HeadItem = waitParallelSelectBlock,
				NextId = nextId
			};
		}
	}
}
