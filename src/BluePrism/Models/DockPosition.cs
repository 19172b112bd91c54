/*
 * Dock positions; Top is zero, so the default is Top, not None.
 */
namespace BluePrismCnv.Business.BluePrism.Models;

public enum DockPosition
{
    Top,
    Left,
    Bottom,
    Right,
    Fill,
    None,
}
