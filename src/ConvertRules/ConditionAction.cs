/*
 * Declares five outcomes a condition can lead to: doing nothing, going to the start, a stage or
 * the end, or throwing an exception.
 */
using BluePrismCnv.Business.BluePrism.Models;
using BluePrismCnv.Business.Sherpa;
using Helpers;
using SherpaCore;
using SherpaCore.Models;
using System.Linq.Expressions;

namespace BluePrismCnv.Business.ConvertRules
{
    #region ConvertResult Types

    public enum ConditionAction
    {
        Nothing,
        Start,
        Stage,
        End,
        ThrowingException
    }

    #endregion ConvertResult Types
}
