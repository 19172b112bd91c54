// Stand-in for the outside SherpaCore library: a block of the palette, and the content of a
// block placed on a page.
using System.Collections.ObjectModel;

namespace SherpaCore.Models
{
    public class ToolboxItem
    {
        internal ToolboxItem(string internalName, string displayName, int width, int height,
            bool isSimpleBlock, bool canRaiseError, IEnumerable<Property> properties)
        {
            InternalName = internalName;
            DisplayName = displayName;
            Width = width;
            Height = height;
            IsSimpleBlock = isSimpleBlock;
            CanRaiseError = canRaiseError;
            Properties = new ReadOnlyDictionary<string, Property>(properties.ToDictionary(p => p.Name));
        }

        public string InternalName { get; }

        public string DisplayName { get; set; }

        public ReadOnlyDictionary<string, Property> Properties { get; }

        /// <summary>
        /// A container block shown collapsed on the page.
        /// </summary>
        public bool IsCollapsedBlock { get; set; }

        /// <summary>
        /// A block that does one thing and holds no other blocks.
        /// </summary>
        public bool IsSimpleBlock { get; }

        /// <summary>
        /// A block whose work can fail at run time with an error.
        /// </summary>
        public bool CanRaiseError { get; }

        internal int Width { get; }

        internal int Height { get; }

        /// <summary>
        /// An independent copy: changing it leaves the original as it was.
        /// </summary>
        internal ToolboxItem Clone()
            => new ToolboxItem(InternalName, DisplayName, Width, Height, IsSimpleBlock, CanRaiseError, Properties.Values.Select(p => p.Clone()))
            {
                IsCollapsedBlock = IsCollapsedBlock
            };
    }

    /// <summary>
    /// The settings of a palette entry; Id is the internal name that creates its block.
    /// </summary>
    public class ToolboxItemSettings
    {
        internal ToolboxItemSettings(string id) => Id = id;

        public string Id { get; }
    }
}
