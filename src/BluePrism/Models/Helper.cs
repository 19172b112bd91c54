using System.Globalization;

namespace BluePrismCnv.Business.BluePrism.Models;

/// <summary>
/// Culture-independent conversion of initial values, with a dot as the decimal separator, as
/// BluePrism writes them.
/// </summary>
internal static class Helper
{
    public static NumberFormatInfo DotNumberFormatInfo => CultureInfo.InvariantCulture.NumberFormat;

    /// <summary>
    /// The value a variable of the type has before anything is assigned: null for reference
    /// types.
    /// </summary>
    public static object GetDefaultValue(Type type) => type.IsValueType ? Activator.CreateInstance(type) : null;

    /// <summary>
    /// Converts the value to the type; a value that does not convert is given back unchanged, so
    /// callers can tell by its type.
    /// </summary>
    public static object ChangeType(in object value, in Type type, in NumberFormatInfo nfi)
    {
        if (value is null || type.IsInstanceOfType(value))
            return value;
        try
        {
            return type == typeof(DateTime)
                ? DateTime.Parse(value.ToString()!, CultureInfo.InvariantCulture)
                : Convert.ChangeType(value, type, nfi);
        }
        catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException)
        {
            return value;
        }
    }
}
