/*
 * Container result for a try/catch block, adding no members of its own.
 */
namespace BluePrismCnv.Business.ConvertRules;

internal record TryCatchConvertResult : ContainerConvertResult
{ }
