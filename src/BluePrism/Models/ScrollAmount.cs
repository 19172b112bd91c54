/*
 * Five scroll amounts numbered 0 to 4 in declared order, so NoAmount is 2.
 */
#nullable enable
using System.Xml.Serialization;
namespace BluePrismCnv.Business.BluePrism.Models
{
    public enum ScrollAmount : int
    {
        LargeDecrement, SmallDecrement, NoAmount, LargeIncrement, SmallIncrement
    }
}
