/*
 * Page segmentation modes numbered from zero in declaration order, OSD being 0 and RawLine 13, so
 * reordering changes every later value.
 */
namespace BluePrismCnv.Business.BluePrism.Models
{
    public enum PageSegModeEm
    {
        OSD,
        AutoWithOSD,
        AutoNoOCR,
        Auto,
        Column,
        VerticalBlock,
        Block,
        Line,
        Word,
        CircledWord,
        Character,
        SparseText,
        SparseTextWithOSD,
        RawLine
    }

}
