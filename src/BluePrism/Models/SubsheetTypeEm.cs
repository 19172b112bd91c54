namespace BluePrismCnv.Business.BluePrism.Models;

/// <summary>
/// Member names are the values of a subsheet's type attribute, as BluePrism writes them, so
/// Enum.Parse reads them directly.
/// </summary>
public enum SubsheetTypeEm
{
    Normal,
    MainPage,
    CleanUp,
}
