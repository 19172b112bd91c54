/*
 * Pairs a data type with a value stored as text.
 */
namespace BluePrismCnv.Business.BluePrism.Models;

public record ProcessValue(DataTypeEm Datatype, string Value) {
  public DataTypeEm Datatype { get; init; } = Datatype;

  public string Value { get; init; } = Value;
}
