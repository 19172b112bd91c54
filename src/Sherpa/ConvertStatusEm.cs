namespace BluePrismCnv.Business.Sherpa;

/// <summary>
/// Ok is first and therefore the default value of an unset status.
/// </summary>
public enum ConvertStatusEm
{
    Ok,
    Unconverted,
    HalfConverted,
    Commented,                                              // конвертация была с коментированием для ручной дороботки
    Exception,
    Skip
}
