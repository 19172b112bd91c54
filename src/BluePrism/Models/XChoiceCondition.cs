using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using Helpers;

namespace BluePrismCnv.Business.BluePrism.Models;

/// <summary>
/// A pair of identifier and its value dedsribing wait condition argument.
/// Both strings are taken from the blueprism .bpprocess file corresponding data.
/// They are just unparsed as not necessary for conversion issues.
/// </summary>
public record XConditionArgument(AttributeNamesEm Id, string Value);

/// <summary>
/// Application element condition for a wait block.
/// </summary>
public record XChoiceCondition : XBase
{
	/// <summary>Wrapped <see cref="XChoiceCondition.Id"/> property value.</summary>
	private readonly ChoiceConditionIdEm _id;

	/// <summary>Wrapped <see cref="XChoiceCondition.Arguments"/> property value.</summary>
	private readonly IEnumerable<XConditionArgument> _arguments;

	/// <summary>
	/// Instantiates the XChoiceCondition instance from its XML-element.
	/// </summary>
	/// <param name="xElement">Application element condition for a wait block xml element.</param>
	public XChoiceCondition(in XElement xElement) : base(in xElement)
	{
		var choiceIdElem = xElement.GetChild("id");
		// The condition id text must match a ChoiceConditionIdEm name.
		_id = EnumTools.ToEnum<ChoiceConditionIdEm>(choiceIdElem.InnerXml(false), false);

		var argsElem = xElement.GetChild("arguments");
		// A missing "arguments" element yields an empty list, never null. The list is built once
		// here in document order, so repeated enumeration does not reread the XML.
		_arguments = argsElem is not null ? argsElem.GetChildren("argument")
												    .Select(a => new XConditionArgument(EnumTools.ToEnum<AttributeNamesEm>(a.GetChild("id")
																												 .InnerXml(false), true),
																						 a.GetChild("value")
																						  .InnerXml(true))).ToList()
										  : [];
	}

	/// <summary>
	/// Gets the id of a choice condition.
	/// </summary>
	public ChoiceConditionIdEm Id => _id;

	/// <summary>
	/// Gets the collection of the condition arguments.
	/// </summary>
	public IEnumerable<XConditionArgument> Arguments => _arguments;
}
