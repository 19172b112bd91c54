/*
 * Empty result reused through the static Instance, since the constructor is private.
 */
using BluePrismCnv.Business.Sherpa;

namespace BluePrismCnv.Business.ConvertRules;

internal record EmptyConvertResult : RuleConvertResult
{
    EmptyConvertResult() : base()
    { }

    public static readonly EmptyConvertResult Instance = new();
}
