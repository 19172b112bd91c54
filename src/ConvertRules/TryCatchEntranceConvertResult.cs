/*
 * Result for a try/catch entry point, carrying only the base result fields.
 */
using BluePrismCnv.Business.Sherpa;

namespace BluePrismCnv.Business.ConvertRules;

internal record TryCatchEntranceConvertResult()
    : RuleConvertResult()
{ }
