using System;
using System.Xml.Linq;

using Helpers;

namespace BluePrismCnv.Business.BluePrism.Models;

/// <summary>
/// A class describing wait step choice to be followed.
/// </summary>
public record XWaitChoice : XBase
{
	/// <summary>Wrapped <see cref="XWaitChoice.Reply"/> property value.</summary>
	private readonly bool _reply;

	/// <summary>Wrapped <see cref="XWaitChoice.Name"/> property value.</summary>
	private readonly string _name;

	/// <summary>Wrapped <see cref="XWaitChoice.OnTrueId"/> property value.</summary>
	private readonly Guid? _onTrueId;

	/// <summary>Wrapped <see cref="XWaitChoice.WaitElement"/> property value.</summary>
	private readonly XAppElementWithParameter _waitElement;

	/// <summary>Wrapped <see cref="XWaitChoice.Condition"/> property value.</summary>
	private readonly XChoiceCondition _condition;

	/// <summary>Wrapped <see cref="XWaitChoice.CompareType"/> property value.</summary>
	private readonly ComparisonTypesEm _compareType;

	/// <summary>
	/// Instantiates the XWaitChoice instance from its XML-element.
	/// </summary>
	/// <param name="xElement">Wait step choice xml element.</param>
	/// <param name="xSubsheet">Subhseet configuration structure reference for parsing contained action elements.</param>
	public XWaitChoice(in XElement xElement, in XSubsheet xSubsheet) : base(xElement)
	{
		// Only a "choice" element may be parsed as a wait choice.
		Should.True(xElement.Name.LocalName == "choice");

		var replyTxt = xElement.GetAttribute("reply");
		// The reply may arrive quoted, e.g. "\"True\"" is unwrapped to True. bool.Parse accepts
		// only true or false in any case and throws FormatException otherwise.
		if (replyTxt.IsWrapedByQuotes())
			replyTxt = replyTxt.UnwrapQuotes();
		_reply = bool.Parse(replyTxt);
		_name = xElement.GetChild("name").InnerXml(true);
		// A missing "ontrue" child leaves OnTrueId null. Present text must be a valid GUID, or
		// Guid.Parse throws. The value is set through the init accessor.
		OnTrueId = xElement.GetChild("ontrue")?.InnerXml(false) is string ontxt ? Guid.Parse(ontxt) : null;
		var elem = Element.GetChild("element");
		// The "element" child is optional, and WaitElement is null when it is absent.
		_waitElement = elem is not null ? new(elem, xSubsheet) : null;
		var condElem = xElement.GetChild("condition");
		_condition = new XChoiceCondition(condElem);
		// The compare type text must match a ComparisonTypesEm name.
		_compareType = EnumTools.ToEnum<ComparisonTypesEm>(xElement.GetChild("comparetype").InnerXml(false), false);
	}

	/// <summary>
	/// Gets the "reply" attribute value: wait step, until the condition is met if the value is true and measure time for the subsequent timeout if the value is false.
	/// </summary>
	public bool Reply => _reply;

	/// <summary>
	/// Gets the name of the choice segment.
	/// </summary>
	public string Name => _name;

	/// <summary>
	/// Gets the id of the subsequent step if the result is True.
	/// </summary>
	public Guid? OnTrueId
	{
		get => _onTrueId;
		// The init accessor also lets a with-expression give a copy a different target step.
		init => _onTrueId = value;
	}

	/// <summary>
	/// Gets inner wait step object.
	/// </summary>
	public XAppElementWithParameter WaitElement => _waitElement;

	/// <summary>
	/// Gets results condition solution algorithm.
	/// </summary>
	public XChoiceCondition Condition => _condition;

	/// <summary>
	/// Gets results type.
	/// </summary>
	public ComparisonTypesEm CompareType => _compareType;
}
