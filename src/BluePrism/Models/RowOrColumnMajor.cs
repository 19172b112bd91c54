/*
 * Names three orderings (row-major, column-major, indeterminate) as implicit ints 0 to 2.
 */
#nullable enable
using System.Xml.Serialization;
namespace BluePrismCnv.Business.BluePrism.Models
{
    public enum RowOrColumnMajor : int
    {
        RowMajor, ColumnMajor, Indeterminate
    }
}
