/*
 * Abstract common base for loop and try/catch results, adding no members.
 */
using BluePrismCnv.Business.Sherpa;

namespace BluePrismCnv.Business.ConvertRules;

internal abstract record ContainerConvertResult
    : RuleConvertResult
{ }
