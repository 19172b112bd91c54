/*
 * Result grouping several child results, whose NextIds SearchParents checks one by one.
 */
namespace BluePrismCnv.Business.ConvertRules;

internal record MultipleConvertResult : RuleConvertResult
{
    #region Props

    public IEnumerable<RuleConvertResult> Results { get; init; } = [];
    #endregion
}
