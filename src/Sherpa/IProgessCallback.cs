/*
 * Groups optional start and end callbacks for convert, link, arrangement and save.
 */
namespace BluePrismCnv.Business.Sherpa;

public interface IProgessCallback
{
    IStartEndCallback Convert { get; }
    IStartEndCallback Link { get; }
    IStartEndCallback Arrangement { get; }
    IStartEndCallback Save { get; }
}
