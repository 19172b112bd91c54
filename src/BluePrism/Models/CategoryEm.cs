/*
 * Categories such as Win32, Java, SAP and Web, numbered from zero with General the default.
 */
namespace BluePrismCnv.Business.BluePrism.Models;

public enum CategoryEm
{
    General,
    Win32,
    Mouse,
    ComActiveX,
    Accessibility,
    Java,
    Citrix,
    Terminal,
    Html,
    Highlighting,
    Diagnostics,
    DotNet,
    DDE,
    SAP,
    UIAutomation,
    Web,
}
