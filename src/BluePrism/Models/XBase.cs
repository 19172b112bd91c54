using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace BluePrismCnv.Business.BluePrism.Models;

/// <summary>
/// A record that contains an element of a BluePrism XML export
/// </summary>
public record XBase
{
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="XBase"/> class.
    /// </summary>
    /// <param name="xElement">The XML element.</param>
    protected XBase(in XElement xElement)
    {
        // Kept by reference. Record equality compares XElement by reference, so two XBase built
        // over separate but identical elements are not equal.
        Element = xElement;
        // The namespace is dropped and only the local name is kept.
        NodeName = xElement.Name.LocalName;
    }

    #endregion

    #region Properties and indexers

    /// <summary>
    /// Gets the base element to which this object belongs.
    /// </summary>
    public XElement Element { get; }

    /// <summary>
    /// Gets the name of the node.
    /// </summary>
    public string NodeName { get; }

    #endregion
}
