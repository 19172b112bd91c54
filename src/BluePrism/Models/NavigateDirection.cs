/*
 * Navigation directions numbered from zero; Parent is the default value.
 */
namespace BluePrismCnv.Business.BluePrism.Models
{
    public enum NavigateDirection
    {
        Parent,
        NextSibling,
        PreviousSibling,
        FirstChild,
        LastChild
    }

}
