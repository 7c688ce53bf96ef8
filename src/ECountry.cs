/// <summary>
/// The four kingdoms (CSVCard nCountry).
/// </summary>
public enum ECountry
{
    E_Country_Wei = 1,
    E_Country_Shu = 2,
    E_Country_Wu = 3,
    E_Country_Qun = 4,
}
