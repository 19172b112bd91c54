/*
 * Expand and collapse states; Collapsed is zero and the default, and LeafNode is three.
 */
namespace BluePrismCnv.Business.BluePrism.Models
{
    public enum ExpandCollapseState
    {
        Collapsed,
        Expanded,
        PartiallyExpanded,
        LeafNode
    }

}
