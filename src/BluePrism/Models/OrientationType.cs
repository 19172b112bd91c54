/*
 * Orientation values; None is zero, so an unset value means no orientation.
 */
namespace BluePrismCnv.Business.BluePrism.Models
{
    public enum OrientationType
    {
        None,
        Horizontal,
        Vertical
    }
}
