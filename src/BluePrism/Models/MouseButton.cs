/*
 * Mouse button codes with explicit values 1, 2, 4, 5 and 6; none is zero.
 */
namespace BluePrismCnv.Business.BluePrism.Models
{
    public enum MouseButton
    {
        Left = 1,
        Right = 2,
        Middle = 4,
        LeftDown = 5,
        LeftUp = 6
    }

}
