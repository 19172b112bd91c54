/*
 * An attribute that links an IdentifierTypesEm value to a child identifier type, and a lookup that
 * resolves that link.
 */
using System.Linq;

namespace BluePrismCnv.Business.BluePrism.Models;

public class ParentOfAttribute : System.Attribute
{
    public ParentOfAttribute(IdentifierTypesEm childIdType)
    {
        ChildType = childIdType;
    }

    public IdentifierTypesEm ChildType { get; }

    /// <summary>
    /// Reads the first ParentOf attribute on the enum member and returns its ChildType. For
    /// example, a member marked [ParentOf(X)] yields X, while an unmarked member yields itself.
    /// </summary>
    public static IdentifierTypesEm GetChildType(IdentifierTypesEm idType)
    {
        return Helpers.EnumTools
            .GetAttributes<ParentOfAttribute>(idType, false)
            .FirstOrDefault()?.ChildType
            ?? idType;
    }
}
