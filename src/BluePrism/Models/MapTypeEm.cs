using System;
using System.Linq;

namespace BluePrismCnv.Business.BluePrism.Models
{
    public enum MapTypeEm
    {
        None,
        Stage,
        Expr,
        /// <summary>
        /// No longer has any effect - only exists to support existing XML
        /// </summary>
        [Obsolete("No longer has any effect - only exists to support existing XML")]
        Const,
        /// <summary>
        /// Lookup is 4 only because Const keeps slot 3. Removing Const would renumber Lookup.
        /// </summary>
        Lookup
    }
}
