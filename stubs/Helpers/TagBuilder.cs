// Stand-in for the outside Helpers library (XML element text): written from its callers in src/.
namespace Helpers
{
    public enum TagRenderMode
    {
        Normal,
        SelfClosing,
    }

    /// <summary>
    /// Builds the text of one element around markup that is already built.
    /// </summary>
    public class TagBuilder
    {
        public TagBuilder(string tagName) => TagName = tagName;

        public string TagName { get; }

        public string InnerHtml { get; set; } = "";

        public string ToString(TagRenderMode renderMode)
            => renderMode == TagRenderMode.SelfClosing ? $"<{TagName} />" : $"<{TagName}>{InnerHtml}</{TagName}>";

        public override string ToString() => ToString(TagRenderMode.Normal);
    }
}
