namespace BluePrismCnv.Business.BluePrism.Models;

// Enum: Represents the type of Application Data.
public enum AppTypesEm
{
    /// <summary>
    /// Numbering starts at 1, so default(AppTypesEm) is 0, which is not a named member.
    /// </summary>
    Application = 1,
    // System default data type for a Win32 application.
    Win32 = 2,
    // System default data type for an HTML application.
    HTML = 3,
    // Data type for an AA application.
    AA = 4,
    // Data type for a UIAutomation application.
    UIAutomation = 5,
    // Data type for a Web application.
    Web = 6,
    // Application type that is Java.
    Java = 7,
    // Data type for a Mainframe application.
    Mainframe = 8,
    // Data type for an SAP application.
    SAP = 9,
    // Data type for a .NET application.
    NET = 10,
    // Data type for a DDE application.
    DDE = 11
}
