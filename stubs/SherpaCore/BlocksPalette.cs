// Stand-in for the outside SherpaCore library: the palette of designer blocks, read from a
// toolbox file in this stand-in's own plain format (toolbox.txt beside this file):
//   a block line starts at the first column:  InternalName Width Height [simple] [error] [| Display name]
//   its property lines are indented:          Name ValueType CatalogName = default value
//   '#' starts a comment line.
using System.Collections.ObjectModel;
using SherpaCore.Models;

namespace SherpaCore
{
    public class BlocksPalette
    {
        private readonly Dictionary<string, ToolboxItem> _items = new();

        public BlocksPalette(string toolboxFile)
        {
            List<Property> properties = null;
            string[] block = null;
            void addBlock()
            {
                if (block == null) return;
                var flags = block.Skip(3).TakeWhile(f => f != "|").ToList();
                var displayName = string.Join(" ", block.SkipWhile(f => f != "|").Skip(1));
                _items.Add(block[0], new ToolboxItem(block[0], displayName == "" ? block[0] : displayName,
                    int.Parse(block[1]), int.Parse(block[2]), flags.Contains("simple"), flags.Contains("error"), properties));
            }
            foreach (var line in File.ReadLines(toolboxFile))
            {
                if (string.IsNullOrWhiteSpace(line) || line.TrimStart().StartsWith('#'))
                    continue;
                if (char.IsWhiteSpace(line[0]))
                {
                    var equals = line.IndexOf('=');
                    var head = line[..equals].Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    properties.Add(new Property(head[0], head[1], head[2], line[(equals + 1)..].Trim()));
                }
                else
                {
                    addBlock();
                    block = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    properties = new List<Property>();
                }
            }
            addBlock();
            Items = new ReadOnlyDictionary<string, ToolboxItemSettings>(_items.Keys.ToDictionary(k => k, k => new ToolboxItemSettings(k)));
            CsClassesCreater.Register(_items.Values);
        }

        /// <summary>
        /// An independent copy of the block, so each use can change its own.
        /// </summary>
        public ToolboxItem this[string internalName]
            => _items.TryGetValue(internalName, out var item)
                ? item.Clone()
                : throw new KeyNotFoundException($"The palette has no '{internalName}' block.");

        public IEnumerable<string> AllKeys => _items.Keys;

        public IReadOnlyDictionary<string, ToolboxItemSettings> Items { get; }
    }

    /// <summary>
    /// Tells which properties the block types have, as the palettes loaded so far define them.
    /// </summary>
    public static class CsClassesCreater
    {
        private static readonly Dictionary<string, HashSet<string>> _properties = new();

        internal static void Register(IEnumerable<ToolboxItem> items)
        {
            lock (_properties)
                foreach (var item in items)
                    _properties[item.InternalName] = item.Properties.Keys.ToHashSet();
        }

        public static bool HasProperty(string blockInternalName, string propertyName)
        {
            lock (_properties)
                return _properties.TryGetValue(blockInternalName, out var names) && names.Contains(propertyName);
        }
    }
}
