/*
 * Identifiers for choice conditions, numbered from zero in declaration order, so CheckExists is
 * the default value.
 */
namespace BluePrismCnv.Business.BluePrism.Models
{
    public enum ChoiceConditionIdEm
    {
        CheckExists,
        Checked,
        ListContainsColour,
        DocumentLoaded,
        CheckWindowIdentifier,
        CheckWindowActive,
        UIAGetToggleState,
        GetWindowText,
    }

}
