/*
 * Result for a comment rule, adding nothing to the base result fields.
 */
using BluePrismCnv.Business.Sherpa;

namespace BluePrismCnv.Business.ConvertRules;

internal record CommentConvertResult() : RuleConvertResult
{ }
