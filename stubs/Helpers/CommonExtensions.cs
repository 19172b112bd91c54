// Stand-in for the outside Helpers library (general extension methods): written from its callers
// in src/. The extension forms of GetChild and WrapWithSqureBrackets live here because XmlHelper and
// StringExtentions hold the plain forms that `using static` callers reach by simple name.
using System.Xml.Linq;

namespace Helpers
{
    public static class CommonExtensions
    {
        public static TResult Let<T, TResult>(this T value, Func<T, TResult> func) => func(value);

        /// <summary>
        /// Replaces the first item that matches with the new item; nothing changes when none does.
        /// </summary>
        public static void ReplaceItem<T>(this List<T> list, in Predicate<T> match, in T newItem)
        {
            var index = list.FindIndex(match);
            if (index >= 0)
                list[index] = newItem;
        }

        public static void ForEachMe<T>(this IEnumerable<T> items, in Action<T> action)
        {
            foreach (var item in items)
                action(item);
        }

        public static XElement GetChild(this XElement element, string name) => XmlHelper.GetChild(element, name);

        public static string WrapWithSqureBrackets(this string text) => StringExtentions.WrapWithSqureBrackets(text);
    }
}
