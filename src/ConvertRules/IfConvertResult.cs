using BluePrismCnv.Business.Sherpa;

namespace BluePrismCnv.Business.ConvertRules;

internal record IfConvertResult : RuleConvertResult
{
    #region Props
    //При условие да - путь № 1
    internal Guid? OnTrueId { get; init; }
    //При условие нет - путь № 2
    internal Guid? OnFalseId { get; init; }
    #endregion
}
