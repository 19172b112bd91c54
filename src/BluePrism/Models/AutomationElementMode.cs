/*
 * Lists the modes an automation element can have; None is zero, so it is the default.
 */
namespace BluePrismCnv.Business.BluePrism.Models;

public enum AutomationElementMode
{
    None = 0,
    Full,
}
