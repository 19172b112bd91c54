/*
 * An attribute that holds the ElementTypeEm values given to its constructor as allowed
 * alternatives.
 */
using System.Collections.Generic;

namespace BluePrismCnv.Business.BluePrism.Models;

/// <summary>
/// Identifies the allowed element alternatives
/// </summary>
internal class AllowedAlternativesAttribute : System.Attribute
{
    private readonly IEnumerable<ElementTypeEm> _alternatives;

    /// <summary>
    /// Called with no arguments, it stores an empty array.
    /// </summary>
    public AllowedAlternativesAttribute(params ElementTypeEm[] alternatives)
    {
        _alternatives = alternatives;
    }
}
