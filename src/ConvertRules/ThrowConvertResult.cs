/*
 * Result for a throw rule, optionally naming the exception type to raise.
 */
using BluePrismCnv.Business.Sherpa;

namespace BluePrismCnv.Business.ConvertRules;

internal record ThrowConvertResult()
    : RuleConvertResult
{
    #region Exception Name
    public string? ExceptionTypeName { get; init; } = null;
    #endregion
}
