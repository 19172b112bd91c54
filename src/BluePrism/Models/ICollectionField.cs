/*
 * Read-only contract exposing a collection field's name and its data type.
 */
using System;

namespace BluePrismCnv.Business.BluePrism.Models
{
    public interface ICollectionField
    {
        string Name { get; }
        DataTypeEm Type { get; }
    }
}
