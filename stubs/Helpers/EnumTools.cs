// Stand-in for the outside Helpers library (enums): written from its callers in src/.
using System.Reflection;

namespace Helpers
{
    public static class EnumTools
    {
        public static T ToEnum<T>(this string text) where T : struct, Enum => ToEnum<T>(text, false);

        public static T ToEnum<T>(this string text, bool ignoreCase) where T : struct, Enum
            => Enum.Parse<T>(text.Trim(), ignoreCase);

        /// <summary>
        /// Gives the default value and isExist false when the text names no member.
        /// </summary>
        public static T ToEnum<T>(this string text, ref bool isExist) where T : struct, Enum
        {
            isExist = Enum.TryParse<T>(text?.Trim(), out var value) && Enum.IsDefined(value);
            return isExist ? value : default;
        }

        /// <summary>
        /// The attributes of type TAttr that the enum member carries.
        /// </summary>
        public static IEnumerable<TAttr> GetAttributes<TAttr>(Enum value, bool inherit) where TAttr : Attribute
            => value.GetType().GetField(value.ToString())?.GetCustomAttributes<TAttr>(inherit) ?? Enumerable.Empty<TAttr>();
    }
}
