// Stand-in for the outside DiagramDesigner library: builds the selector of an application element
// from its BluePrism description.
using System.Globalization;
using System.Text;
using System.Xml.Linq;

namespace DiagramDesigner
{
    /// <summary>
    /// The selector is XML text. A desktop element:
    ///   &lt;selector apptype="Win32Launch"&gt;&lt;attr name="WindowText"&gt;Save As&lt;/attr&gt;...&lt;/selector&gt;
    /// A web element (browser application) also gets a CSS part first, which the rules edit
    /// (&lt;css&gt; is replaced; &lt;index&gt;, &lt;tablecol&gt; and &lt;tablerow&gt; are added before &lt;/cssselector&gt;):
    ///   &lt;selector apptype="BrowserLaunch"&gt;&lt;cssselector&gt;&lt;css&gt;input#user&lt;/css&gt;&lt;/cssselector&gt;&lt;attr .../&gt;&lt;/selector&gt;
    /// Every attribute marked inuse="True" becomes one attr element with its BluePrism name and
    /// value, plus match="..." when it is not compared for equality.
    /// </summary>
    public class ClassSelectorConverterBP
    {
        private static readonly string[] regionNames = ["StartX", "StartY", "EndX", "EndY"];

        public string Convert(string attributesXml, string appTypeInfoXml)
        {
            var appType = string.IsNullOrWhiteSpace(appTypeInfoXml) ? null
                : XElement.Parse(appTypeInfoXml).Elements().FirstOrDefault(e => e.Name.LocalName == "id")?.Value.Trim();
            // HTML*, Browser* and their Citrix forms are the browser application types.
            IsInternet = appType != null
                && (appType.Contains("HTML", StringComparison.OrdinalIgnoreCase) || appType.Contains("Browser", StringComparison.OrdinalIgnoreCase));

            var attributes = string.IsNullOrWhiteSpace(attributesXml) ? []
                : XElement.Parse(attributesXml).DescendantsAndSelf().Where(e => e.Name.LocalName == "attribute")
                    .Select(e => (
                        Name: (string)e.Attribute("name") ?? "",
                        InUse: string.Equals((string)e.Attribute("inuse"), "true", StringComparison.OrdinalIgnoreCase),
                        Match: (string)e.Attribute("comparisontype"),
                        Value: (string)e.Elements().FirstOrDefault(v => v.Name.LocalName == "ProcessValue")?.Attribute("value") ?? ""))
                    .ToList();

            Properties = regionOffsets(attributes.Select(a => (a.Name, a.Value)));

            var used = attributes.Where(a => a.InUse && !regionNames.Contains(a.Name, StringComparer.OrdinalIgnoreCase)).ToList();
            if (used.Count == 0 && !IsInternet)
                return "";

            var selector = new XElement("selector");
            if (appType != null)
                selector.SetAttributeValue("apptype", appType);
            if (IsInternet)
            {
                var exact = used.Where(a => a.Match is null or "" or "Equal").Select(a => (a.Name, a.Value)).ToList();
                var cssSelector = new XElement("cssselector", new XElement("css", buildCss(exact)));
                var index = exact.FirstOrDefault(a => a.Name.Equals("MatchIndex", StringComparison.OrdinalIgnoreCase)).Value;
                if (!string.IsNullOrWhiteSpace(index))
                    cssSelector.Add(new XElement("index", index));
                selector.Add(cssSelector);
            }
            foreach (var a in used)
            {
                var attr = new XElement("attr", new XAttribute("name", a.Name), a.Value);
                if (a.Match is not (null or "" or "Equal"))
                    attr.SetAttributeValue("match", a.Match);
                selector.Add(attr);
            }
            // Without formatting, so the text between <css> and </css> is exactly the CSS.
            return selector.ToString(SaveOptions.DisableFormatting);
        }

        public bool IsInternet { get; private set; }

        /// <summary>
        /// OffsetX and OffsetY when the element is a region: the middle of StartX..EndX and
        /// StartY..EndY (or StartX/StartY alone) inside its parent window. Empty otherwise.
        /// </summary>
        public IReadOnlyDictionary<string, string> Properties { get; private set; } = new Dictionary<string, string>();

        private static Dictionary<string, string> regionOffsets(IEnumerable<(string Name, string Value)> attributes)
        {
            int? get(string name)
            {
                var value = attributes.FirstOrDefault(a => a.Name.Equals(name, StringComparison.OrdinalIgnoreCase)).Value;
                return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? n : null;
            }
            var properties = new Dictionary<string, string>();
            foreach (var (key, start, end) in new[] { ("OffsetX", get("StartX"), get("EndX")), ("OffsetY", get("StartY"), get("EndY")) })
            {
                if (start is int s)
                    properties[key] = ((end is int e ? s + e : 2 * s) / 2).ToString(CultureInfo.InvariantCulture);
            }
            return properties;
        }

        /// <summary>
        /// A CSS selector from the exact-match web attributes: a CSS selector attribute is taken
        /// as it is; otherwise tag, #id, .class and [name="..."] are combined.
        /// </summary>
        private static string buildCss(List<(string Name, string Value)> attributes)
        {
            string get(params string[] names)
                => attributes.FirstOrDefault(a => names.Contains(a.Name, StringComparer.OrdinalIgnoreCase) && !string.IsNullOrWhiteSpace(a.Value)).Value?.Trim();

            var given = get("cssSelector", "wCssSelector");
            if (given != null)
                return given;

            var css = new StringBuilder();
            var tag = get("TagName", "wTagName");
            if (tag != null)
                css.Append(cssIdentifier(tag.ToLowerInvariant()));
            var id = get("wId", "ID");
            if (id != null)
                css.Append('#').Append(cssIdentifier(id));
            var classes = get("wClass", "ClassName");
            foreach (var cls in classes?.Split(' ', StringSplitOptions.RemoveEmptyEntries) ?? [])
                css.Append('.').Append(cssIdentifier(cls));
            var name = get("wName");
            if (name != null)
                css.Append("[name=\"").Append(name.Replace("\\", "\\\\").Replace("\"", "\\\"")).Append("\"]");
            return css.ToString();
        }

        /// <summary>
        /// Escapes with '\' what a CSS identifier may not hold; a leading digit becomes a hex
        /// escape.
        /// </summary>
        private static string cssIdentifier(string text)
        {
            var result = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                var c = text[i];
                if (i == 0 && char.IsDigit(c))
                    result.Append('\\').Append(((int)c).ToString("x", CultureInfo.InvariantCulture)).Append(' ');
                else if (char.IsLetterOrDigit(c) || c is '-' or '_' || c > 127)
                    result.Append(c);
                else
                    result.Append('\\').Append(c);
            }
            return result.ToString();
        }
    }
}
