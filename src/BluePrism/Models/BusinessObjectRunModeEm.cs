/*
 * Run modes for business objects; None is -1, so default value zero means Exclusive.
 */
namespace BluePrismCnv.Business.BluePrism.Models;

public enum BusinessObjectRunModeEm
{
    None = -1,
    Exclusive,
    Background,
    Foreground,
}
