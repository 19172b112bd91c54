/*
 * Receives stages one at a time, each with its process name.
 */
using BluePrismCnv.Business.BluePrism.Models;

namespace BluePrismCnv.Business.Sherpa;

public interface IStatistics
{
    void Add(in string processName, in XStage xStage);
}
