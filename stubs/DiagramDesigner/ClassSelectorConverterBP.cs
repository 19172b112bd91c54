// Stand-in for the outside DiagramDesigner library: builds the selector of an application element
// from its BluePrism description.
namespace DiagramDesigner
{
    public class ClassSelectorConverterBP
    {
        public string Convert(string attributesXml, string appTypeInfoXml) => throw new NotImplementedException();

        public bool IsInternet { get; private set; }

        public IReadOnlyDictionary<string, string> Properties { get; private set; } = new Dictionary<string, string>();
    }
}
