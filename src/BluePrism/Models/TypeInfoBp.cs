/*
 * Maps each BluePrism data type to a .NET type and a display name, then converts raw values of
 * that type for the Sherpa model. GetTypeInfo is the only way to build an instance, because the
 * constructor is private. ChangeInitVarValueType converts initial variable values, and
 * ChangeCellValueType converts cell text. For timespans, ChangeInitVarValueType returns an
 * expression string rather than a parsed object. Both return a value with a message that is empty
 * on success and holds error text when the input cannot be read. GetArgType looks up the argument
 * type name for C# or Visual Basic.
 */
using Helpers;
using System;
using System.Text.RegularExpressions;
using SherpaModels = SherpaCore.Models;

namespace BluePrismCnv.Business.BluePrism.Models;

/// <summary>
/// The inherited Type and Name come from the GetTypeInfo mapping, and DataType keeps the original
/// BluePrism kind, so that date, time and datetime can still be told apart although all three share
/// DateTime.
/// </summary>
public record TypeInfoBp : SherpaModels.DiagramProperty.TypeInfo
{
    /// <summary>
    /// The dot matches any character, so a value such as 1.02:03:04 (days.hours:minutes:seconds)
    /// matches.
    /// </summary>
    private static readonly Regex timeSpanRegex = new(@"\d.\d\d:\d\d:\d\d", RegexOptions.Compiled);
    private static readonly Regex dateRegex = new(@"\d\d\d\d/\d\d/\d\d", RegexOptions.Compiled);

    /// <summary>
    /// Datetime, date and time all map to DateTime. Timespan maps to TimeSpan but is named
    /// "Object". Binary and any unlisted value fall back to object.
    /// </summary>
    public static TypeInfoBp GetTypeInfo(in DataTypeEm bpType)
        => bpType switch
        {
            DataTypeEm.text => new TypeInfoBp(typeof(string), "Text", bpType),
            DataTypeEm.number => new TypeInfoBp(typeof(double), "Number", bpType),
            DataTypeEm.flag => new TypeInfoBp(typeof(bool), "Logical", bpType),
            DataTypeEm.collection => new TypeInfoBp(typeof(System.Data.DataTable), "DataTable", bpType),
            DataTypeEm.password => new TypeInfoBp(typeof(System.Security.SecureString), "SecureString", bpType),
            DataTypeEm.datetime => new TypeInfoBp(typeof(DateTime), "DateTime", bpType),
            DataTypeEm.date => new TypeInfoBp(typeof(DateTime), "DateTime", bpType),
            DataTypeEm.timespan => new TypeInfoBp(typeof(TimeSpan), "Object", bpType),
            DataTypeEm.time => new TypeInfoBp(typeof(DateTime), "DateTime", bpType),
            DataTypeEm.binary => new TypeInfoBp(typeof(object), "Object", bpType),
            _ => new TypeInfoBp(typeof(object), "Object", bpType),
        };

    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="Models.TypeInfoBp" />.
    /// </summary>
    /// <param name="type">Тип C#</param>
    /// <param name="name">Название C#</param>
    /// <param name="dataType">Тип BluePrism</param>
    private TypeInfoBp(in Type type, in string name, in DataTypeEm dataType)
        : base(type, name) => DataType = dataType;

    /// <summary>
    /// Gets the data type BP.
    /// </summary>
    public DataTypeEm DataType { get; }

    /// <summary>
    /// Converts the value to DS and returns new type plus DS assignment construction or error text.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>(object? value, string message).</returns>
    public (object? value, string message) ChangeInitVarValueType(in object value)
    {
        // The branch follows the BluePrism kind, not the .NET type, because several kinds share
        // DateTime.
        switch (DataType)
        {
            case DataTypeEm.text:
                // A null value stays null, because the null-conditional chain stops before
                // quoting.
                return (value?.ToString()?.WrapWithQuotes(), "");

            case DataTypeEm.password:
                // Password values are always dropped, whatever the input.
                return (null, "");

            case DataTypeEm.date: // The difference is there's no time element to a Date.
                {
                    // A null value is first replaced by the default of the .NET type, so
                    // conversion always gets an input.
                    var dateTimeValue = Helper.ChangeType(value ?? Helper.GetDefaultValue(this.Type), this.Type, Helper.DotNumberFormatInfo);
                    if (dateTimeValue is DateTime theValue)
                    {
                        // Rebuilding from year, month and day drops any time of day.
                        return (new DateTime(theValue.Year, theValue.Month, theValue.Day), "");
                    }
                    else
                    {
                        var strValue = value?.ToString();

                        // On failure the raw text is passed on, and an error message is added only
                        // when the text is non-empty.
                        return (strValue, string.IsNullOrEmpty(strValue)
                            ? "" : $"Invalid Date format ({strValue})");
                    }
                }

            // The converted DateTime is returned as is, including any date part.
            case DataTypeEm.time: // There's no date element to a Time.
                {
                    var dateTimeValue = Helper.ChangeType(value ?? Helper.GetDefaultValue(this.Type), this.Type, Helper.DotNumberFormatInfo);
                    if (dateTimeValue is DateTime theValue)
                    {
                        return (theValue, "");
                    }
                    else
                    {
                        var strValue = value?.ToString();

                        return (strValue, string.IsNullOrEmpty(strValue)
                            ? "" : $"Invalid Date format ({strValue})");
                    }
                }


            case DataTypeEm.timespan:
                {
                    var strValue = value?.ToString();

                    // Whitespace-only text fails this test but is not empty, so it gets an error
                    // message.
                    if (!string.IsNullOrWhiteSpace(strValue) && timeSpanRegex.IsMatch(strValue))
                    {
                        // The result is an expression string that parses at run time. For example,
                        // 1.02:03:04 becomes [TimeSpan]::Parse("1.02:03:04").
                        return ($"[TimeSpan]::Parse(\"{strValue}\")", "");

                    }
                    else
                    {
                        return (strValue, string.IsNullOrEmpty(strValue)
                            ? "" : $"Invalid {DataType} format ({strValue})");
                    }
                }

            default:
                {
                    // Number, flag and the other kinds convert with the dot-decimal format info,
                    // so the decimal separator does not depend on the culture.
                    return (Helper.ChangeType(value ?? Helper.GetDefaultValue(this.Type), this.Type, Helper.DotNumberFormatInfo), "");
                }
        }
    }

    /// <summary>
    /// Converts the BP DataType value to C# (Cell.value) represented in string and 
    /// returns new value plus error text if valueText is wrong
    /// </summary>
    /// <param name="valueText">The value text.</param>
    /// <returns>(object? value, string message).</returns>
    public (object? value, string message) ChangeCellValueType(in string valueText)
    {
        // Blank cells give (null, "") for every type except Text, whose empty string is still
        // converted as a value.
        if (!string.IsNullOrWhiteSpace(valueText) || this.Name == "Text")
        {
            if (this.DataType == DataTypeEm.timespan)
            {
                // TimeSpan.TryParse uses the current culture, and a failed parse returns a null
                // value with a message.
                return TimeSpan.TryParse(valueText, out TimeSpan timeSpan)
                    ? (timeSpan, "")
                    : (null, $"Invalid {nameof(TimeSpan)} format ({valueText})");
            }
            else
            {
                // Datetime and time keep the full parsed DateTime, while date is cut to midnight,
                // as in ChangeInitVarValueType.
                return this.DataType switch
                {
                    DataTypeEm.datetime or DataTypeEm.time =>
                        DateTime.TryParse(valueText, out DateTime dateTime)
                            ? (dateTime, "")
                            : (null, $"Invalid {DataType} format ({valueText})"),
                    DataTypeEm.date =>
                        DateTime.TryParse(valueText, out DateTime date)
                            ? (new DateTime(date.Year, date.Month, date.Day), "")
                            : (null, $"Invalid Date format ({valueText})"),
                    _ => changeType(valueText),
                };

                (object? thisValue, string message) changeType(string valueText)
                {
                    return (Helper.ChangeType(valueText ?? Helper.GetDefaultValue(this.Type), this.Type, Helper.DotNumberFormatInfo), "");
                }
            }
        }
        else
            return (null, "");
    }

    /// <summary>
    /// The type name code of the language declares an argument with: C#, or else Visual Basic as
    /// the VB code block runs every other language.
    /// </summary>
    public string GetArgType(in SherpaModels.ExpressionLangEm lang)
        => argTypeNames.TryGetValue(Type, out var names) ? (lang == SherpaModels.ExpressionLangEm.CSharp ? names.cs : names.vb) : Type.FullName!;

    /// <summary>
    /// The C# name for DateTime is fully qualified, while Visual Basic uses its built-in Date
    /// keyword.
    /// </summary>
    private static readonly Dictionary<Type, (string cs, string vb)> argTypeNames = new()
    {
        [typeof(string)] = ("string", "String"),
        [typeof(double)] = ("double", "Double"),
        [typeof(bool)] = ("bool", "Boolean"),
        [typeof(DateTime)] = ("System.DateTime", "Date"),
        [typeof(object)] = ("object", "Object"),
    };
}
