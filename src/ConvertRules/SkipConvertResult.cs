/*
 * Skip result reused through the static Instance, since the constructor is private.
 */
using BluePrismCnv.Business.Sherpa;

namespace BluePrismCnv.Business.ConvertRules;

internal record SkipConvertResult : RuleConvertResult
{
    SkipConvertResult() : base()
    { }

    public static readonly SkipConvertResult Instance = new();
}
