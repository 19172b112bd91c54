using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using Helpers;

namespace BluePrismCnv.Business.BluePrism.Models;

/// <summary>
/// A row of data of a Blue Prism Collection variable.
/// </summary>
public record XCollectionRow
{
	private readonly IEnumerable<XCollectionFieldValue> _fields;

	/// <summary>
	/// Instantiates a collection row from its XML-element.
	/// </summary>
	/// <param name="xElement">Row node of the collection XML code.</param>
	/// <param name="xFields">Field definitions of the collection.</param>
	public XCollectionRow(in XElement xElement, in IEnumerable<XCollectionField> xFields)
	{
		// Only a "row" element may be parsed as a collection row.
		Should.True(xElement.Name.LocalName == "row");

		var fieldElems = xElement.GetChildren("field");
		var fields = new List<XCollectionFieldValue>();

		if (fieldElems.Count() > 0)
		{
			// Field values are paired with definitions by position, so both counts must match. Zip
			// would otherwise stop at the shorter list and silently drop fields.
			Should.True(xFields.Count() == fieldElems.Count());

			foreach (var (fieldElem, field) in fieldElems.Zip(xFields))
				fields.Add(new XCollectionFieldValue(in fieldElem, field));
		}
		else
		{
			// A row with no field children still gets one value per defined field, built from the
			// definition alone.
			foreach (var field in xFields)
				fields.Add(new XCollectionFieldValue(field));
		}

		_fields = fields;
	}

	/// <summary>
	/// Gets the fields of the row.
	/// </summary>
	public IEnumerable<XCollectionFieldValue> Fields => _fields;
}
