// Stand-in for the outside SherpaCore library: a property of a designer block.
namespace SherpaCore.Models
{
    public class Property
    {
        public Property(string name, string valueType, string catalogName, string value)
        {
            Name = name;
            ValueType = valueType;
            CatalogName = catalogName;
            Value = value;
        }

        public string Name { get; }

        /// <summary>
        /// The type name of the value, such as String, Int32 or Boolean.
        /// </summary>
        public string ValueType { get; }

        /// <summary>
        /// The group the property is shown in, such as Input or Output.
        /// </summary>
        public string CatalogName { get; }

        /// <summary>
        /// The value as the block holds it: an expression, a literal or a variable name.
        /// </summary>
        public string Value { get; set; }

        internal Property Clone() => new Property(Name, ValueType, CatalogName, Value);
    }
}
