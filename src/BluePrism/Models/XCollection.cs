using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;

using Helpers;

using SherpaCore.Models;

using BluePrismCnv.Business.BluePrism.Models;

namespace BluePrismCnv.Business.BluePrism.Models;

/// <summary>
/// Blue Prism Collection variable.
/// </summary>
public record XCollection : XVar
{
	/// <summary>Wrapped <see cref="XCollection.InitialValue"/> property value.</summary>
	private readonly DataTable _initialValue;

	/// <summary>Wrapped <see cref="XCollection.IsSingleRow"/> property value.</summary>
	private readonly bool _isSingleRow;

	/// <summary>Wrapped <see cref="XCollection.Fields"/> property value.</summary>
	private readonly IEnumerable<XCollectionField> _fields;

	/// <summary>Wrapped <see cref="XCollection.Rows"/> property value.</summary>
	private readonly IEnumerable<XCollectionRow> _rows;

	/// <summary>
	/// Gets the initial value of the collection for SherpaFlow.
	/// </summary>
	public DataTable InitialValue => _initialValue;

	/// <summary>
	/// Gets if the collection is a single row.
	/// </summary>
	public bool IsSingleRow => _isSingleRow;

	/// <summary>
	/// Gets the fields of the collection.
	/// </summary>
	public IEnumerable<XCollectionField> Fields => _fields;

	/// <summary>
	/// Gets the collection rows
	/// </summary>
	public IEnumerable<XCollectionRow> Rows => _rows;

	public XCollection(in XElement xElement, in XSubsheet xSubsheet, in int index, in ConvertContext contex)
		: base(xElement, xSubsheet, index)
	{
		Should.True(() => this.Type == StageTypesEm.Collection);

		var xCollectionInfo = xElement.GetChild("collectioninfo");
		// Only the presence of the singlerow element counts, as for the private element.
		_isSingleRow = xCollectionInfo?.GetChild("singlerow") is not null;
		_fields = xCollectionInfo?.GetChildren("field").Select(f => new XCollectionField(f)).ToList() ?? new List<XCollectionField>();
		// Rows are parsed after the fields, since each row pairs its values with them.
		_rows = xElement.GetChild("initialvalue")?.GetChildren("row").Select(parseRow).ToList() ?? new List<XCollectionRow>();
		_initialValue = convertCollection(this, contex);
	}

	/// <summary>
	/// Converts SherpaFlow Blue Prism Collection variable with its rows and fields.
	/// </summary>
	/// <param name="xCollection">SherpaFlow Blue Prism collection variable definition.</param>
	/// <param name="contex">Conversion context for log messages.</param>
	/// <returns>A <see cref="DataTable"/> object representing the collection variable.</returns>
	private static DataTable convertCollection(in XCollection xCollection, in ConvertContext contex)
	{
		// The columns are built first so every row is added against the same schema.
		var bpCollStructure = convertCollectionStructure(xCollection.Fields, xCollection.Name);

		// Rows are added in document order. With no rows, the result is a table with columns only.
		foreach (var xRow in xCollection.Rows)
			convertRow(bpCollStructure, xRow, xCollection.Name, xCollection.Subsheet, in contex);

		return bpCollStructure;
	}

	/// <summary>
	/// Converts SherpaFlow representation of Blue Prism Collection's initial structure to SherpaFlow environment.
	/// </summary>
	/// <param name="xFields">Collection of initial collection structure descriptions.</param>
	/// <param name="collectionName">Name of the collection variable for error and warning messages.</param>
	/// <returns>Created collection structure.</returns>
	internal static DataTable convertCollectionStructure(in IEnumerable<ICollectionField> xFields, in string collectionName)
	{
		var table = new DataTable { TableName = collectionName };

		foreach (var field in xFields)
		{
			var name = field.Name;

			// Image columns hold byte arrays and password columns hold plain strings. All other
			// types take their CLR type from TypeInfoBp.
			if (field.Type == DataTypeEm.image)
				table.Columns.Add(new DataColumn(name, typeof(byte[])));
			else if (field.Type == DataTypeEm.password)
				table.Columns.Add(new DataColumn(name, typeof(string)));
			else if (field.Type == DataTypeEm.collection)
			{
				// A nested collection column takes the type TypeInfoBp reports for the collection
				// type. Its inner table is built per row in convertRow.
				var nestedWrapper = TypeInfoBp.GetTypeInfo(field.Type);
				table.Columns.Add(new DataColumn(name, nestedWrapper.Type));
			}
			else
			{
				var typeInfo = TypeInfoBp.GetTypeInfo(field.Type);
				table.Columns.Add(new DataColumn(name, typeInfo.Type));
			}
		}

		return table;
	}

	/// <summary>
	/// Converts Blue Prism row to the corresponding SherpaFlow representation.
	/// </summary>
	/// <param name="table">Represents SherpaFlow Collection structure.</param>
	/// <param name="xRow">Represents Collection initial row value throw simplified XML-code.</param>
	/// <param name="collectionName">Collection variable name for the following log messages.</param>
	/// <param name="xSubsheet">Represents current subsheet structure for producing log messages.</param>
	/// <param name="contex">Conversion context for log messages.</param>
	internal static void convertRow(in DataTable table, in XCollectionRow xRow, in string collectionName, in XSubsheet xSubsheet, in ConvertContext contex)
	{
		// NewRow gives a row shaped by the table's columns. Any cell not assigned below stays
		// DBNull.
		DataRow dataRow = table.NewRow();

		foreach (var thisField in xRow.Fields)
		{
			// Image cells are never filled. Non-empty text for them only produces a warning.
			if (thisField.Type == DataTypeEm.image)
			{
				if (!string.IsNullOrEmpty(thisField.Value))
					contex.AddMessageToLogWithHead(MsgLevelEm.Warning, in xSubsheet, $"Unexpected not null value({thisField.Value}) for image-type '{thisField.Name}' column of the '{collectionName}' BluePrism Collection varible.", StageEm.Transformation);
				continue;
			}

			var wrapper = TypeInfoBp.GetTypeInfo(thisField.Type);

			// A null password is stored as an empty string, not DBNull.
			if (wrapper.DataType == DataTypeEm.password)
				dataRow[thisField.Name] = thisField.Value ?? "";
			else if (wrapper.DataType == DataTypeEm.collection)
			{
				// Each nested table is named from the parent and field names, e.g. "Orders" and
				// "Items" give "Orders_Items". Its rows recurse through this method, so deeper
				// collections convert the same way.
				var nestedTable = convertCollectionStructure(thisField.Field.NestedFields, $"{collectionName}_{thisField.Field.Name}");

				foreach(var cr in thisField.Rows)
					convertRow(nestedTable, cr, nestedTable.TableName, in xSubsheet, in contex);

				dataRow[thisField.Name] = nestedTable;
			}
			else
			{
				// A non-blank conversion message is logged as a warning, and processing continues
				// with the returned value.
				var (cellValue, message) = wrapper.ChangeCellValueType(thisField.Value);
				if (!string.IsNullOrWhiteSpace(message))
					contex.AddMessageToLogWithHead(MsgLevelEm.Warning, in xSubsheet, $"{message} at initialization of row ('{thisField.Name}' column) of the '{collectionName}' BluePrism Collection varible.", StageEm.Transformation);

				// A null converted value leaves the cell DBNull.
				if (cellValue is not null)
					dataRow[thisField.Name] = cellValue;
			}
		}

		// The row joins the table only after every field has been handled.
		table.Rows.Add(dataRow);
	}

	private XCollectionRow parseRow(XElement r) => new(r, Fields);
}
