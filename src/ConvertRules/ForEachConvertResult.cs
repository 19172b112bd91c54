/*
 * Loop result that leaves iterations through "Row" and stores the body's start id.
 */
using BluePrismCnv.Business.Sherpa;

namespace BluePrismCnv.Business.ConvertRules;

internal record ForEachConvertResult()
    : LoopConvertResult
{
    #region Props
    public override string OutIterationConnection => "Row";
    public Guid BodyStartId { get; init; }
    #endregion
}
