/*
 * Container result whose iteration connection is "Iteration" unless a subclass overrides it.
 */
using BluePrismCnv.Business.Sherpa;

namespace BluePrismCnv.Business.ConvertRules;

internal record LoopConvertResult : ContainerConvertResult
{
    #region Props

    public virtual string OutIterationConnection => "Iteration";
    #endregion
}
