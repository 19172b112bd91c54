/*
 * Comparison kinds numbered from zero in declaration order, with Equal the default.
 */
using System;

namespace BluePrismCnv.Business.BluePrism.Models
{
    public enum ComparisonTypesEm
    {
        Equal,
        LessThan,
        LessThanOrEqual,
        GreaterThanOrEqual,
        GreaterThan,
        NotEqual,
        Range,
        Wildcard,
        RegEx,
        /// <summary>
        /// The @ only makes this a verbatim identifier; the member is named dynamic.
        /// </summary>
        @dynamic,
    }

}
