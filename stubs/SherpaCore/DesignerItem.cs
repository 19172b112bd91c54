// Stand-in for the outside SherpaCore library: a block placed on a page.
using System.Xml.Linq;

namespace SherpaCore.Models
{
    public class DesignerItem
    {
        private DesignerItem(Guid id, ToolboxItem content)
        {
            ID = id;
            Content = content;
        }

        /// <summary>
        /// A new block of the palette entry internalName, with the id given or a new one.
        /// </summary>
        public static DesignerItem Create(in BlocksPalette palette, in string internalName, in Guid? diagId = null)
            => new DesignerItem(diagId ?? Guid.NewGuid(), palette[internalName]);

        public Guid ID { get; }

        public ToolboxItem Content { get; }

        public string Description { get; set; }

        public int Left { get; private set; }

        public int Top { get; private set; }

        public int Width => Content.Width;

        public int Height => Content.Height;

        /// <summary>
        /// A connection from the output connector of this block to the input connector of sink.
        /// </summary>
        public Connection To(DesignerItem sink, string sourceConnectorName, string sinkConnectorName)
            => new Connection(ID, sourceConnectorName, sink.ID, sinkConnectorName);

        public DesignerItem CreateCloneWithNewId(Guid newId)
            => new DesignerItem(newId, Content.Clone()) { Description = Description, Left = Left, Top = Top };

        public string ToXml()
            => new XElement("DesignerItem",
                new XAttribute(nameof(ID), ID),
                new XAttribute(nameof(Left), Left),
                new XAttribute(nameof(Top), Top),
                new XAttribute(nameof(Width), Width),
                new XAttribute(nameof(Height), Height),
                new XElement(nameof(Content),
                    new XAttribute(nameof(ToolboxItem.InternalName), Content.InternalName),
                    new XAttribute(nameof(ToolboxItem.DisplayName), Content.DisplayName ?? ""),
                    new XAttribute(nameof(Description), Description ?? ""),
                    new XAttribute(nameof(ToolboxItem.IsCollapsedBlock), Content.IsCollapsedBlock),
                    Content.Properties.Values.Select(p => new XElement(nameof(Property),
                        new XAttribute(nameof(Property.Name), p.Name),
                        new XAttribute(nameof(Property.Value), p.Value ?? ""))))).ToString(SaveOptions.DisableFormatting);

        /// <summary>
        /// Gives the layout code derived from it the right to move blocks.
        /// </summary>
        public class FriendToArranger
        {
            protected static void changeLeft(in DesignerItem item, Func<int, int> change) => item.Left = change(item.Left);

            protected static void changeTop(in DesignerItem item, Func<int, int> change) => item.Top = change(item.Top);
        }
    }
}
