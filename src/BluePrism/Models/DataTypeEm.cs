/*
 * Data types as bit flags with one bit each, so several combine: text | number is 0x0050.
 */
using System;

namespace BluePrismCnv.Business.BluePrism.Models
{
    [Flags]
    public enum DataTypeEm
    {
        /// <summary>
        /// unknown is zero, so HasFlag(unknown) is true for every value.
        /// </summary>
        unknown = 0x0000,
        collection = 0x0001,
        date = 0x0002,
        datetime = 0x0004,
        flag = 0x0008,
        number = 0x0010,
        password = 0x0020,
        text = 0x0040,
        time = 0x0080,
        timespan = 0x0100,
        image = 0x0200,
        binary = 0x0400,
    }
}
