/*
 * Holds optional start and end actions, and either may be null.
 */
namespace BluePrismCnv.Business.Sherpa;

public interface IStartEndCallback
{
    Action? Start { get; }
    Action? End { get; }
}
