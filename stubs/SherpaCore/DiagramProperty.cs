// Stand-in for the outside SherpaCore library: a variable of a page.
using System.Data;
using System.Globalization;
using System.Xml.Linq;
using Helpers;

namespace SherpaCore.Models
{
    /// <summary>
    /// Something that writes itself as XML text.
    /// </summary>
    public interface IXmlable
    {
        string ToXml(TagRenderMode renderMode);
    }

    public class DiagramProperty
    {
        /// <summary>
        /// The .NET type of a variable and the name the designer gives that type.
        /// </summary>
        public record TypeInfo(Type Type, string Name);

        private DiagramProperty(string name, string value, TypeInfo type, bool isGlobal, ParamDirectionEm direction)
        {
            Name = name;
            Value = value;
            Type = type;
            IsGlobal = isGlobal;
            Direction = direction;
        }

        public string Name { get; }
        public string Value { get; }
        public TypeInfo Type { get; }
        public bool IsGlobal { get; }
        public ParamDirectionEm Direction { get; }

        /// <summary>
        /// Turns the value into its text; a table is written as XML with its schema, which must be
        /// done within writeDelay milliseconds.
        /// </summary>
        public static DiagramProperty Create(string name, object value, TypeInfo type, bool isGlobal, ParamDirectionEm direction, int writeDelay)
        {
            string text;
            if (value is DataTable table)
            {
                var writing = Task.Run(() =>
                {
                    using var writer = new StringWriter();
                    table.WriteXml(writer, XmlWriteMode.WriteSchema);
                    return writer.ToString();
                });
                if (!writing.Wait(writeDelay))
                    throw new TimeoutException($"The value of the '{name}' variable was not written in {writeDelay} ms.");
                text = writing.Result;
            }
            else
            {
                text = value switch
                {
                    null => null,
                    DateTime dateTime => dateTime.ToString("o", CultureInfo.InvariantCulture),
                    _ => Convert.ToString(value, CultureInfo.InvariantCulture),
                };
            }
            return new DiagramProperty(name, text, type, isGlobal, direction);
        }

        /// <summary>
        /// An element with the name, type, value, scope and, for an argument of the page, its
        /// direction (In or Out).
        /// </summary>
        public string ToXml(TagRenderMode renderMode)
        {
            var element = new XElement(nameof(DiagramProperty),
                new XAttribute(nameof(Name), Name),
                new XAttribute(nameof(Type), Type.Name),
                new XAttribute(nameof(IsGlobal), IsGlobal));
            if (Direction != ParamDirectionEm.None)
                element.Add(new XAttribute(nameof(Direction), Direction == ParamDirectionEm.Input ? ProcessArgumentDirectionEm.In : ProcessArgumentDirectionEm.Out));
            if (Value != null)
            {
                if (renderMode == TagRenderMode.SelfClosing)
                    element.Add(new XAttribute(nameof(Value), Value));
                else
                    element.Add(new XElement(nameof(Value), Value));
            }
            return element.ToString(SaveOptions.DisableFormatting);
        }
    }
}
