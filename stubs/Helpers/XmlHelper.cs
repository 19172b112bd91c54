// Stand-in for the outside Helpers library (LINQ to XML): written from its callers in src/.
// Element and attribute names are matched by their local name, so prefixed release elements
// (bpr:contents) are found as well.
using System.Web;
using System.Xml.Linq;

namespace Helpers
{
    public static class XmlHelper
    {
        public static string GetAttribute(this XElement element, string name)
            => element.Attributes().FirstOrDefault(a => a.Name.LocalName == name)?.Value;

        public static string GetAttribute(this XElement element, string name, bool isOptional)
            => GetAttribute(element, name, isOptional, allowEmptyValue: true);

        /// <summary>
        /// A missing attribute reads as null; without allowEmptyValue an empty one does too.
        /// </summary>
        public static string GetAttribute(XElement element, string name, bool isOptional = false, bool allowEmptyValue = false)
        {
            var value = element.GetAttribute(name);
            return !allowEmptyValue && value == "" ? null : value;
        }

        public static XElement GetChild(XElement element, string name)
            => element.Elements().FirstOrDefault(e => e.Name.LocalName == name);

        public static IEnumerable<XElement> GetChildren(this XElement element, string name)
            => element.Elements().Where(e => e.Name.LocalName == name);

        public static IEnumerable<XElement> GetChildren(XElement element, Func<XElement, bool> predicate)
            => element.Elements().Where(predicate);

        public static IEnumerable<XElement> GetChildrenDeep(XElement element, Func<XElement, bool> predicate)
            => element.Descendants().Where(predicate);

        /// <summary>
        /// The markup inside the element. With correct, entities are decoded (the element's
        /// text); with tryUrlDecode, the text is URL-decoded when that can be done.
        /// </summary>
        public static string InnerXml(this XElement element, bool correct = false, bool tryUrlDecode = false)
        {
            var text = correct || tryUrlDecode
                ? element.Value
                : string.Concat(element.Nodes().Select(n => n.ToString(SaveOptions.DisableFormatting)));
            if (tryUrlDecode)
            {
                try { text = HttpUtility.UrlDecode(text); }
                catch (ArgumentException) { }
            }
            return text;
        }

        public static string OuterXml(XElement element) => element.ToString(SaveOptions.DisableFormatting);

        public static string GetCData(this XElement element)
            => element.Nodes().OfType<XCData>().Select(c => c.Value).FirstOrDefault() ?? element.Value;

        public static XElement CloneWithoutNamespaces(this XElement element)
            => new XElement(element.Name.LocalName,
                element.Attributes().Where(a => !a.IsNamespaceDeclaration).Select(a => new XAttribute(a.Name.LocalName, a.Value)),
                element.Nodes().Select(n => n is XElement e ? e.CloneWithoutNamespaces() : (object)n));

        /// <summary>
        /// Indents the XML text; text that does not parse is given back unchanged.
        /// </summary>
        public static string XmlIdent(string xml)
        {
            try { return XElement.Parse(xml).ToString(); }
            catch (System.Xml.XmlException) { return xml; }
        }
    }
}
