/*
 * Result of a conversion: the path of the produced Sherpa project file.
 */
namespace BluePrismCnv.Business;

public record ConvertResult(string SherpaProjectFilePath);
