/*
 * Wait-start result holding its choice results, each of which SearchParents checks.
 */
namespace BluePrismCnv.Business.ConvertRules;

internal record WaitStartResult : RuleConvertResult
{
    #region Props

    public IEnumerable<RuleConvertResult> Choices { get; init; } = [];
    #endregion
}
